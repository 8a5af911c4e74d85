/*
 * Piggy bank state holder with full and popup-shown flags, goal-reached and fullness events,
 * two-step initialization, refresh and payment token retrieval.
 */
using SYDENOR.Common.UI;
using BRITEVEX.PiggyBank.API.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.PiggyBank.API.Service
{
    public interface IPiggyBankService
    {
        TwoPiggiesModel Data { get; }
        bool IsPiggyBankPopupShown { get; }
        bool IsPiggyBankFull { get; }
        event Action<double> GoalReached;
        event Action<bool> FullStateChanged;

        void Initialize();
        Task CompleteInitialize();
        void MarkPiggyBankPopupShown();
        Task RefreshPiggyBank();
        /// <summary>
        /// Takes a view context and a cancellation token; any retrying happens inside the
        /// implementation.
        /// </summary>
        Task<string> GetPiggyBankPaymentTokenWithRetry(IViewContext viewContext, CancellationToken cancellationToken);
    }
}
