/*
 * Opens the payment page on the Boosters tab with Deeplink as the transaction source. It runs
 * IOpenPaymentPageCommand under the given controller and returns that command's task, passing an
 * empty string as the last argument.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Arena.Arena.Deeplink.Commands
{
    public class OpenBoostersPaymentPageDeeplinkCommand : IOpenDeeplinkCommand
    {
        private readonly ICommandFactory _commandFactory;

        public OpenBoostersPaymentPageDeeplinkCommand(ICommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public Task Execute(ControllerBase controller)
        {
            return _commandFactory.Get<IOpenPaymentPageCommand>().Execute(controller, TransactionSourceType.Deeplink, PaymentPageTabs.Boosters, "");
        }
    }
}
