/*
 * Opens the gifts screen for a deeplink by one of two routes. When both PlayerProfile and Inbox
 * are enabled, it publishes an OpenPlayerProfile message for the Gifts page and returns an already
 * completed task. Otherwise it runs OpenGiftPageCommand with GiftPopupTabs.None under the given
 * controller.
 */
using BRITEVEX.Arena.Arena.Deeplink.Commands;
using XLog;


using Logger = XLog.Logger;
using System.Threading.Tasks;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using SM.Segmentation.API;
using EventBus;
using BRITEVEX.PlayerProfile.API;

namespace BRITEVEX.Arena.Arena.Deeplink.Commands
{
    public class OpenGiftsPopupDeeplinkCommand : IOpenDeeplinkCommand
    {
        private readonly ICommandFactory _commandFactory;
        private IFeatureProvider _featureProvider;
        private IEventBusPublisher _eventBus;

        public OpenGiftsPopupDeeplinkCommand(ICommandFactory commandFactory, IFeatureProvider featureProvider, IEventBusPublisher eventBus)
        {
            _commandFactory = commandFactory;
            _featureProvider = featureProvider;
            _eventBus = eventBus;
        }

        public Task Execute(ControllerBase controller)
        {
            // Both flags must be on; with only one enabled, the OpenGiftPageCommand path is used.
            if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.PlayerProfile) && _featureProvider.IsFeatureIdEnabled(GameFeatureString.Inbox))
            {
                _eventBus.Publish("SM.PlayerProfile", "OpenPlayerProfile", PlayerProfilePageType.Gifts);
                return Task.CompletedTask;
            }
            return _commandFactory.Get<OpenGiftPageCommand>().Execute(controller, GiftPopupTabs.None);
        }
    }
}
