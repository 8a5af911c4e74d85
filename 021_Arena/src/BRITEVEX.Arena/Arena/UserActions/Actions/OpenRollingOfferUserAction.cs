/*
 * Handles ShowRollingOffer messages by publishing a payload-less "ShowRollingOffer" event on the
 * "RollingOffer" channel when the RollingOffer segment feature is enabled. With the feature off,
 * CanExecute still claims the message, but no event is sent. The default result is returned
 * synchronously in both cases.
 */
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using SM.Segmentation.API;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenRollingOfferUserAction : UserActionBase
    {
        private readonly IEventBusPublisher _publisher;
        private readonly IFeatureProvider _featureProvider;

        public OpenRollingOfferUserAction(IEventBusPublisher publisher, IFeatureProvider featureProvider)
        {
            _publisher = publisher;
            _featureProvider = featureProvider;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.ShowRollingOffer;
        }

        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.RollingOffer))
            {
                // The event carries only the channel and name, and nothing from the message is
                // forwarded.
                _publisher.PublishSimple("RollingOffer", "ShowRollingOffer");
            }
            
            return Task.FromResult(ActionResult.Default);
        }
    }
}
