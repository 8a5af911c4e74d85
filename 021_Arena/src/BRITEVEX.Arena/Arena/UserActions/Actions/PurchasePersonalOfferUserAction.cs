/*
 * Handles PurchasePersonalOffer messages by publishing "PurchasePersonalOffer" on the
 * "PersonalOffers" channel with a transaction source type as payload. The type is always
 * PersonalOffer_Pop_Up. When the action source is anything other than Purchase, an error is logged
 * under the payments category, and the same type is still published. The default result is
 * returned synchronously after publishing.
 */
using EventBus;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class PurchasePersonalOfferUserAction : UserActionBase
    {
        private readonly IEventBusPublisher _eventBusPublisher;

        public PurchasePersonalOfferUserAction(IEventBusPublisher eventBusPublisher)
        {
            _eventBusPublisher = eventBusPublisher;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.PurchasePersonalOffer == message.Data.Action;
        }

        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            var transactionSourceType = TransactionSourceType.PersonalOffer_Pop_Up;
            // Example: source Login logs the error and still publishes PersonalOffer_Pop_Up, while
            // source Purchase publishes it without logging.
            if (source != ActionSource.Purchase)
            {
                Log.Error(LogCategory.Payments, $"PersonalOffer: There is no TransactionSourceType for ActionSource: {source}, will be used default");
            }
            
            _eventBusPublisher.Publish("PersonalOffers", "PurchasePersonalOffer", transactionSourceType);
        
            return Task.FromResult(ActionResult.Default);
        }
    }
}
