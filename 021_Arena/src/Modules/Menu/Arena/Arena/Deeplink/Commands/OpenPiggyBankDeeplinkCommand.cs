/*
 * Runs IBuyBreakPiggyBankCommand under the given controller with Deeplink as the transaction
 * source and returns its task; both boolean arguments are passed as true.
 */
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.PiggyBank.API.Command;
using BRITEVEX.Payments.API.Model;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Arena.Arena.Deeplink.Commands
{
    public class OpenPiggyBankDeeplinkCommand: IOpenDeeplinkCommand
    {
        private readonly ICommandFactory _commandFactory;
        
        public OpenPiggyBankDeeplinkCommand(ICommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public Task Execute(ControllerBase controller)
        {
            return _commandFactory.Get<IBuyBreakPiggyBankCommand>().Execute(controller, true, true, TransactionSourceType.Deeplink);
        }
    }
}
