/*
 * Handles OpenVipBox messages by fetching OpenVipBoxCommand from the command factory and awaiting
 * its execution with the current controller. The action applies no feature or source check of its
 * own and returns the default result once the command completes.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Arena.Arena.Commands;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenVipBoxUserAction : UserActionBase
    {
        private readonly CommandFactory _commandFactory;

        public OpenVipBoxUserAction(CommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }
        
        public override bool CanExecute(UserMessageModel message)
        {
            return MessageAction.OpenVipBox == message.Data.Action;
        }

        public override async Task<ActionResult> Execute(IControllerBase controller, UserMessageModel message, ActionSource source)
        {
            // A command is requested from the factory on every execution.
            await _commandFactory.Get<OpenVipBoxCommand>().Execute(controller);
            return ActionResult.Default;
        }
    }
}
