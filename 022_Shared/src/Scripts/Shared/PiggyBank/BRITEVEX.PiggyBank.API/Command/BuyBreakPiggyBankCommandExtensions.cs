/*
 * Offers two overloads that map other parameter sets onto the command's Execute call, always with
 * refresh set to true and the given transaction source. In the first, silent is the negation of
 * showCongrats. In the second, silent is the negation of fullView.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.PiggyBank.API.Command
{
    public static class BuyBreakPiggyBankCommandExtensions
    {
        public static Task<bool> Execute(this IBuyBreakPiggyBankCommand command, IControllerBase controller,
            bool showCongrats, bool showGoToMachine, TransactionSourceType sourceType)
        {
            // For example, showCongrats false gives silent true.
            return command.Execute(controller, refresh: true, silent: !showCongrats, transactionSourceType: sourceType);
        }

        public static Task<bool> Execute(this IBuyBreakPiggyBankCommand command, IControllerBase controller,
            TransactionSourceType sourceType, bool btnActive, bool fullView)
        {
            // For example, fullView true gives silent false.
            return command.Execute(controller, refresh: true, silent: !fullView, transactionSourceType: sourceType);
        }
    }
}
