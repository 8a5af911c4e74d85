/*
 * Handles user messages whose action is OPEN_WOS by sending an OpenWOS command to the
 * SM.WheelOfStarsV2 module through the generic command proxy. The command's context is built on a
 * child of the calling controller's view context.
 */
using System.Threading.Tasks;
using EventBus.Extensions.RemoteApi;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.UserMessages;
using SM.WheelOfStarsV2.API.Context;

namespace BRITEVEX.Arena.Arena.UserActions.Actions.AceMachine
{
    public class OpenWOSUserAction : UserActionBase
    {
        private readonly GenericCommandProxy _commandProxy;

        public OpenWOSUserAction(GenericCommandProxy commandProxy)
        {
            _commandProxy = commandProxy;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.OPEN_WOS;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message,
            ActionSource source)
        {
            // The child context is disposed once the awaited command finishes, so it lives only
            // for the command's run.
            using (var childContext = controller.ViewContext.CreateChild())
            {
                // A fixed game id, not read from the message; both boolean flags passed to
                // WOSContext are false.
                var gameId = 17;
                var wosContext = new WOSContext(childContext, gameId, false, false);

                await _commandProxy.Execute("SM.WheelOfStarsV2", "OpenWOS", wosContext);
            }

            // Returns the default result whatever the command did.
            return ActionResult.Default;
        }
    }
}
