/*
 * Handles OpenPersonalOffer messages by publishing a payload-less "OpenPersonalOfferFromInApp"
 * event on the "PersonalOffers" channel and returning the default result at once. Unlike the
 * template-id variant, no message data is forwarded, so every such message produces the same
 * event.
 */
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenPersonalOfferUserAction : UserActionBase
    {
        private readonly IEventBusPublisher _eventBusPublisher;

        public OpenPersonalOfferUserAction(IEventBusPublisher eventBusPublisher)
        {
            _eventBusPublisher = eventBusPublisher;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenPersonalOffer == message.Data.Action;
        }

        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // PublishSimple sends only the channel and event names, and the message's ActionData
            // is not used.
            _eventBusPublisher.PublishSimple("PersonalOffers", "OpenPersonalOfferFromInApp");
            
            return Task.FromResult(ActionResult.Default);
        }
    }
}
