/*
 * Piggy bank service contract with shown flags for a popup, an info tooltip and a cap tooltip,
 * plus a full flag. Three Mark methods pair with the shown flags, the popup one asynchronous with
 * a view context and stop token. Initialize is synchronous while CompleteInitialize,
 * RefreshPiggyBank and GetPiggyBankPaymentToken return tasks, and events pass a Double on
 * GoalReached and a Boolean on FullStateChanged.
 */
using SYDENOR.Common.UI;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.PiggyBank.Service
{
    public interface IPiggyBankService
    {
        event Action<Double> GoalReached;

        event Action<Boolean> FullStateChanged;

        Boolean IsPiggyBankPopupShown { get; }

        Boolean IsPiggyBankInfoTooltipShown { get; }

        Boolean IsPiggyBankCapTooltipShown { get; }

        Boolean IsPiggyBankFull { get; }

        void Initialize();

        Task CompleteInitialize();

        Task MarkPiggyBankPopupShown(IViewContext viewContext, CancellationToken stopToken);

        void MarkPiggyBankInfoTooltipShown();

        void MarkPiggyBankCapTooltipShown();

        Task RefreshPiggyBank();

        Task<String> GetPiggyBankPaymentToken();
    }
}
