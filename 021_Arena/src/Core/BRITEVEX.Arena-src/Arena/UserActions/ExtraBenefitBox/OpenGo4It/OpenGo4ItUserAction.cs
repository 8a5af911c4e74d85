/*
 * Handles user messages whose action is OpenGo4It. It runs the Go4It open command, addressed by
 * module and command name through a generic command proxy, inside a child view context made from
 * the controller's. The child context is disposed once the command's task ends, and the default
 * result is returned.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Arena.Arena.UserActions.Actions;
using BRITEVEX.Go4It.API.Context;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.EventBusExtensions.Commands;

namespace BRITEVEX.Arena.Arena.UserActions
{
    public class OpenGo4ItUserAction : UserActionBase
    {
        private readonly GenericCommandProxy _commandProxy;

        public OpenGo4ItUserAction(GenericCommandProxy commandProxy)
        {
            _commandProxy = commandProxy;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            return message.Data.Action == MessageAction.OpenGo4It;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message,
            ActionSource source)
        {
            // The using block keeps the child context alive until the awaited command finishes and
            // disposes it even if the command throws.
            using (var childContext = controller.ViewContext.CreateChild())
            {
                var go4ItInContext = new Go4ItContext(childContext);
                await _commandProxy.Execute("SM.Go4It", "OpenGo4It", go4ItInContext);
            }

            return ActionResult.Default;
        }
    }
}
