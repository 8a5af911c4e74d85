/*
 * Opens the raffles screen for messages whose action is Raffles. It runs the open-screen command
 * from the command factory with the Machines trigger and always returns the default result.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.Raffles.Command;
using BRITEVEX.Shared.Raffles.UI;
using BRITEVEX.Shared.UserMessages;
using BRITEVEX.InApp.API.UserMessages;

namespace BRITEVEX.Arena.Arena.UserActions.Actions
{
    public class OpenRafflesUserAction : UserActionBase
    {
        private readonly CommandFactory _commandFactory;

        public OpenRafflesUserAction(CommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public override bool CanExecute(UserMessageModel message)
        {
            // Only the message's action field decides whether this action applies; the controller
            // and the source play no part in matching.
            return message.Data.Action == MessageAction.Raffles;
        }

        public override async Task<ActionResult> Execute(ControllerBase controller, UserMessageModel message, ActionSource source)
        {
            await _commandFactory.Get<OpenRafflesScreenCommand>().Execute(controller, RafflesScreenStateMachine.Trigger.Machines);
            return ActionResult.Default;
        }
    }
}
