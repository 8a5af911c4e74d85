/*
 * Opens the auctions inventory for OpenAuctionInventory messages, but only while the Auctions
 * feature is enabled. It publishes a "ShowInventory" request to "Auctions" with an empty payload,
 * passes the controller's stop token, and waits for the request's task.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Events.Data;
using EventBus.Request.Publish;
using BRITEVEX.Arena.Arena.UserActions.Actions;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Auctions
{
    public class OpenAuctionsInventoryAction : UserActionBase
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusPublisher _eventBusPublisher;

        public OpenAuctionsInventoryAction(IFeatureProvider featureProvider, IEventBusPublisher eventBusPublisher)
        {
            _featureProvider = featureProvider;
            _eventBusPublisher = eventBusPublisher;
        }
        
        public override bool CanExecute(UserMessageModel message)
        {
            // Because the feature check sits in CanExecute, this action does not accept the
            // message at all while Auctions is off.
            return message.Data.Action == MessageAction.OpenAuctionInventory &&
                   _featureProvider.IsFeatureIdEnabled(GameFeatureString.Auctions);
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message,
            ActionSource actionSource)
        {
            // The reply type carries no data and is discarded; awaiting the task only makes
            // Execute return Default after the request completes.
            await _eventBusPublisher
                .PublishRequest<UnitSerializable>("Auctions", "ShowInventory", new UnitSerializable(),
                    controller.StopToken).Task;
            return ActionResult.Default;
        }
    }
}
