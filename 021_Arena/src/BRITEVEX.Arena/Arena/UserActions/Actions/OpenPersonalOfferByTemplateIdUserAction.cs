/*
 * Handles OpenPersonalOfferByTemplateId messages by forwarding the message's action data as the
 * payload of an "OpenPersonalOfferFromInAppByTemplateId" event on the "PersonalOffers" channel.
 * The action returns the default result as soon as the event is published.
 */
using EventBus;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.UserMessages;
using System.Threading.Tasks;
using EventBus.Extensions;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenPersonalOfferByTemplateIdUserAction : UserActionBase
    {
        private readonly IEventBusPublisher _eventBusPublisher;

        public OpenPersonalOfferByTemplateIdUserAction(IEventBusPublisher eventBusPublisher)
        {
            _eventBusPublisher = eventBusPublisher;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenPersonalOfferByTemplateId == message.Data.Action;
        }

        public override Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // The template id travels as the raw ActionData value, and this action does no parsing
            // or validation of it.
            _eventBusPublisher.Publish("PersonalOffers", "OpenPersonalOfferFromInAppByTemplateId", message.ActionData);
            return Task.FromResult(ActionResult.Default);
        }
    }
}
