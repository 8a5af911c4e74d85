using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.PiggyBank.API.Command
{
    /// <summary>
    /// The piggy bank's buy-and-break as another version calls it (CompositeBetRunOutOfCoinsFlowCommand): whether the
    /// congratulations are shown, whether a go-to-machine button is offered, and the store's source. The bank is
    /// refreshed first; the congratulations shown means the break is not silent. This version's break popup has no
    /// go-to-machine button (a machine's own flows call it from inside the machine), so that choice asks for nothing more.
    /// </summary>
    public static class BuyBreakPiggyBankCommandExtensions
    {
        public static Task<bool> Execute(this IBuyBreakPiggyBankCommand command, IControllerBase controller,
            bool showCongrats, bool showGoToMachine, TransactionSourceType sourceType)
        {
            return command.Execute(controller, refresh: true, silent: !showCongrats, transactionSourceType: sourceType);
        }

        // As SlotoClubEarnPointsPageController calls it by name (btnActive:, fullView:, sourceType:): the bank refreshed, the
        // full popup shown (not silent) when fullView. This version's break button is active whenever the bank can be
        // broken, so btnActive asks for nothing more.
        public static Task<bool> Execute(this IBuyBreakPiggyBankCommand command, IControllerBase controller,
            TransactionSourceType sourceType, bool btnActive, bool fullView)
        {
            return command.Execute(controller, refresh: true, silent: !fullView, transactionSourceType: sourceType);
        }
    }
}
