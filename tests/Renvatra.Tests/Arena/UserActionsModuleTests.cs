/*
 * Registers UserActionsModule next to a recording marketplace, counts the distinct IUserAction
 * implementations the module contributes, and then takes the update action out of them to check
 * which messages it accepts and that executing it opens the store's update page once.
 */
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using BRITEVEX.Arena.Arena.UserActions.Actions;
using BRITEVEX.Arena.CompositionModules;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.UserMessages;
using SYDENOR.Common.Env;
using Xunit;

namespace Renvatra.Tests.Arena
{
    public class UserActionsModuleTests
    {
        /// <summary>
        /// Counts OpenUpdatePage calls; its other members do nothing.
        /// </summary>
        private sealed class RecordingMarketplace : IApplicationMarketplace
        {
            public int UpdatePagesOpened;
            public string Name => "test";
            public void OpenRatePage() { }
            public void OpenUpdatePage() => UpdatePagesOpened++;
        }

        [Fact]
        public async Task UpdateBanner_IsTakenByTheModulesUpdateAction_WhichOpensTheStoresUpdatePage()
        {
            var marketplace = new RecordingMarketplace();
            var builder = new ContainerBuilder();
            builder.RegisterInstance(marketplace).As<IApplicationMarketplace>();
            builder.RegisterModule(new UserActionsModule());
            using var container = builder.Build();

            var actions = container.ComponentRegistry.RegistrationsFor(new TypedService(typeof(IUserAction))).ToList();
            // Counted by concrete type, so a type registered more than once counts once; 60 kinds
            // of action are expected.
            Assert.Equal(60, actions.Select(r => r.Activator.LimitType).Distinct().Count());

            // Resolved from its own registration, so the test gets exactly this implementation
            // rather than whichever IUserAction the container would pick.
            var update = (IUserAction)container.ResolveComponent(
                actions.Single(r => r.Activator.LimitType == typeof(UpdateRenvatraVersionUserAction)), Enumerable.Empty<Parameter>());
            var banner = new UserMessageModel { Data = new UserMessageData { Action = MessageAction.BannerUpdateSlot } };
            var link = new UserMessageModel { Data = new UserMessageData { Action = MessageAction.OpenLink } };

            // The action accepts a message whose action is BannerUpdateSlot and rejects an
            // OpenLink one.
            Assert.True(update.CanExecute(banner));
            Assert.False(update.CanExecute(link));
            await update.Execute(null, banner, ActionSource.CallToActionInBanner);
            Assert.Equal(1, marketplace.UpdatePagesOpened);
        }
    }
}
