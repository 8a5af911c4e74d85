/*
 * Handles OpenSlotoCardsBingo messages by routing an "OpenSlotoCardsBingo" command to the
 * "SM.SlotoCardsBingo" module through the generic command proxy. The proxy receives a new child of
 * the controller's view context and is awaited before the default result is returned. There is no
 * feature or source check, so every matching message is forwarded.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenSlotoCardsBingoUserAction : UserActionBase
    {
        private readonly GenericCommandProxy _commandProxy;
        
        public OpenSlotoCardsBingoUserAction(GenericCommandProxy commandProxy)
        {
            _commandProxy = commandProxy;
        }
        
        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenSlotoCardsBingo == message.Data.Action;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // A child context is created on each call instead of passing the controller's own view
            // context.
            await _commandProxy.Execute("SM.SlotoCardsBingo", "OpenSlotoCardsBingo", controller.ViewContext.CreateChild());
            return ActionResult.Default;
        }
    }
}
