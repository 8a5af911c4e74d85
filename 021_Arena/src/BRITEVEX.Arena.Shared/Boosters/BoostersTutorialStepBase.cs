/*
 * Runs tutorial steps that point an arrow at the boosters UI. The base builds the arrow from a
 * factory, registers it with the navigation stack on Open, unhooks and unregisters it on Close,
 * and on Complete finishes the Show task and disposes the arrow. CloseAndComplete keeps Close
 * ahead of Complete, so the arrow is detached before it is disposed. The second step opens in its
 * constructor, places the arrow on the payment popup, and ends when the boosters tab or the
 * arrow's close button is clicked.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Views;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Payments.View;

namespace BRITEVEX.Arena.Boosters
{
    public abstract class BoostersTutorialStepBase : IBoostersTutorialStep
    {
        protected readonly BoostersTutorialArrow Arrow;
        protected readonly GameSession GameSession;
        private readonly NavigationStack _navigationStack;
        /// <summary>
        /// Finished only through Complete; TrySetResult lets a repeated completion pass silently
        /// instead of throwing.
        /// </summary>
        private readonly TaskCompletionSource<Unit> _showStep;

        protected BoostersTutorialStepBase(NavigationStack navigationStack, GameSession gameSession, Func<BoostersTutorialArrow> arrowFactory)
        {
            _navigationStack = navigationStack;
            Arrow = arrowFactory();
            GameSession = gameSession;
            _showStep = new TaskCompletionSource<Unit>();
        }

        /// <summary>
        /// Await this to learn when the step is done; only a result is ever set on it, so it never
        /// faults or cancels.
        /// </summary>
        public Task Show { get { return _showStep.Task; } }

        protected virtual void Open()
        {
            Arrow.CloseButtonClicked += ArrowOnCloseButtonClicked;
            _navigationStack.Register(Arrow);
        }

        protected virtual void Close()
        {
            Arrow.CloseButtonClicked -= ArrowOnCloseButtonClicked;
            _navigationStack.Unregister(Arrow);
        }

        protected void Complete()
        {
            _showStep.TrySetResult(Unit.Nothing);
            Arrow.Dispose();
        }

        protected void ArrowOnCloseButtonClicked()
        {
            CloseAndComplete();
        }

        protected void CloseAndComplete()
        {
            Close();
            Complete();
        }
    }

    public class BoostersTutorialSecondStep : BoostersTutorialStepBase
    {
        private readonly PaymentPagePopup _paymentPagePopup;

        public BoostersTutorialSecondStep(NavigationStack navigationStack, GameSession gameSession, Func<BoostersTutorialArrow> arrowFactory, PaymentPagePopup paymentPagePopup) : base(navigationStack, gameSession, arrowFactory)
        {
            _paymentPagePopup = paymentPagePopup;
            // Called after the base constructor has already built Arrow, so creating the step
            // shows the arrow at once.
            Initialize();
        }

        private void Initialize()
        {
            Open();
            _paymentPagePopup.BoostersTabClicked += PaymentPagePopupOnBoostersTabClicked;
            _paymentPagePopup.ShowBoostersTutorial(Arrow);
        }

        private void PaymentPagePopupOnBoostersTabClicked()
        {
            Close();
            Complete();
        }

        protected override void Close()
        {
            // Base runs first to drop the close handler and unregister the arrow; the popup then
            // hides it, all before Complete disposes it.
            base.Close();
            _paymentPagePopup.HideBoostersTutorial(Arrow);
            _paymentPagePopup.BoostersTabClicked -= PaymentPagePopupOnBoostersTabClicked;
        }
    }
}
