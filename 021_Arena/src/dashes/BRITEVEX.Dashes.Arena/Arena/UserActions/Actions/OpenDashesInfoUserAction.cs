/*
 * For OpenDashesBarHelpPopup messages, asks the "SM.Dashes.Bar" target to open its info view. It
 * waits for the request to complete without reading a reply, and passes the controller's stop
 * token with the request.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.Arena.Arena.UserActions.Actions;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using SM.Localization.API;
using BRITEVEX.Shared.UserMessages;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.Dashes
{
    public class OpenDashesInfoUserAction : UserActionBase
    {
        private readonly IEventBusPublisher _eventBusPublisher;

        public OpenDashesInfoUserAction(IEventBusPublisher eventBusPublisher)
        {
            _eventBusPublisher = eventBusPublisher;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.OpenDashesBarHelpPopup;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource actionSource)
        {
            // Only the current view context id travels in the request; nothing from the message
            // itself is forwarded.
            var dto = new OpenInfoData() { ViewContextId = controller.ViewContext.Id};
            // No feature check runs before this request, unlike the Dashes arena action.
            await _eventBusPublisher.PublishRequestWithoutResponseSafe("SM.Dashes.Bar", "OpenInfo", dto,controller.StopToken);
            return ActionResult.Default;
        }
    }
}
