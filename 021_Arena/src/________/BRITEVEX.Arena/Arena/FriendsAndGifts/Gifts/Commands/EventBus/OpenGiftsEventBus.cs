/*
 * Handles the event bus command that opens gifts. When both the player profile and inbox features
 * are enabled, it publishes a request to open the player profile on its Friends page and completes
 * at once. Otherwise it falls back to OpenGiftPageCommand with GiftPopupTabs.None and returns that
 * command's task.
 */
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.PlayerProfile.API;
using SM.Segmentation.API;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Commands.EventBus
{
    public class OpenGiftsEventBusCommand : EventBusCommand<IControllerBase>
    {
        private readonly ICommandFactory _commandFactory;
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusPublisher _eventBus;

        public OpenGiftsEventBusCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, ICommandFactory commandFactory, IFeatureProvider featureProvider, IEventBusPublisher eventBus) : base(responseWithTopic, busService)
        {
            this._commandFactory = commandFactory;
            this._featureProvider = featureProvider;
            this._eventBus = eventBus;
        }

        protected override Task ProcessCommand(IControllerBase param)
        {
            // Both feature flags must be enabled; if either one is off, the code falls through to
            // the gift page command.
            if (this._featureProvider.IsFeatureIdEnabled(GameFeatureString.PlayerProfile) && this._featureProvider.IsFeatureIdEnabled(GameFeatureString.Inbox))
            {
                this._eventBus.Publish<PlayerProfilePageType>("SM.PlayerProfile", "OpenPlayerProfile", PlayerProfilePageType.Friends);
                return Task.CompletedTask;
            }
            // Returning the command's task makes this command complete only when the gift page
            // command completes.
            return this._commandFactory.Get<OpenGiftPageCommand>().Execute(param, GiftPopupTabs.None);
        }
    }
}
