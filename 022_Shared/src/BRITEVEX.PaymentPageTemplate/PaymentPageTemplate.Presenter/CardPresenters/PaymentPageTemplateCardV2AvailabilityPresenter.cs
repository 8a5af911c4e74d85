/*
 * Drives the card's availability countdown and purchase-limit display. The constructor subscribes
 * to the game's frame pulse, and each pulse updates the countdown that the latest SetData created.
 * That countdown works out the time left from the stored end time, passes it to the view as timer
 * text and tells the view when time runs out. The pulse subscription is removed when the view is
 * disposed.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using PaymentPageTemplate.View;
using PaymentPageTemplate.ViewModel;
using SYDENOR.Common.Utils;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardV2AvailabilityPresenter : PresenterBase<IPaymentPageTemplateCardViewV2>, IPaymentPageTemplateCardV2Presenter {
        private readonly Game _game;

        private DateTime _endTime;
        private Countdown _countdown;

        public PaymentPageTemplateCardV2AvailabilityPresenter(PresenterParameters parameters, Game game) : base(parameters) {
            _game = game;
            _game.FramePulse.FramePulsate += PulseChanging;
        }
        
        private void PulseChanging(float obj) {
            // Before the first SetData there is no countdown, so pulses do nothing.
            _countdown?.Update();
        }
        
        public Task SetData(PaymentPageTemplateCardV2ViewModel viewModel, bool shouldShowCouponAnimation, System.Threading.CancellationToken token) {
            SetupTimer(viewModel);
            // The remaining count is set before the combined timer-and-limit state is switched on.
            if (viewModel.HasPurchaseLimit) {
                int remainingCount = viewModel.GetRemainingPurchaseCount();
                View.SetRemainingPurchaseCount(remainingCount);
                View.SetShowTimerAndPurchaseLimitState();
            }
            return Task.CompletedTask;
        }

        private void SetupTimer(PaymentPageTemplateCardV2ViewModel viewModel) {
            _endTime = viewModel.EndTime;
            
            // Time left is EndTime minus DateTime.UtcNow, so EndTime is read as UTC; with 30
            // seconds to go the view gets a 30-second span. Each call replaces the previous
            // countdown.
            _countdown = new Countdown(() => _endTime - DateTime.UtcNow, OnTimerUpdated, OnTimerEnded);
            // One immediate update puts the timer text on screen without waiting for the next
            // pulse.
            _countdown.Update();
        }
        
        private void OnTimerUpdated(TimeSpan timeToFinish) {
            View.SetTimerText(timeToFinish);
        }

        private void OnTimerEnded() {
            View.FireTimerEnded();
        }

        protected override void OnViewDispose() {
            base.OnViewDispose();
            _game.FramePulse.FramePulsate -= PulseChanging;
        }
    }
}
