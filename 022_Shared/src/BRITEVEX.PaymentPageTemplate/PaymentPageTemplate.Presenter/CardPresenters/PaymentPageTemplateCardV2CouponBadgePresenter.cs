/*
 * Shows the card-level coupon badge when the card has several visible benefits and at least one of
 * them carries a promo code. It uses a multiple-coupons variant when more than one benefit has a
 * promo code. Without animation the badge is shown at once. With animation, the presenter waits
 * for the view model's CouponAnimationStarted to show an animated badge. It also adds a
 * "coupon_show" event filter on the view, which tells the view model the badge animation has
 * finished.
 */
using System.Threading.Tasks;
using Evtero.Events.Filters;
using Evtero.Scene.V3;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.View;
using PaymentPageTemplate.ViewModel;
using SYDENOR.Common;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardV2CouponBadgePresenter : PresenterBase<IPaymentPageTemplateCardViewV2>, IPaymentPageTemplateCardV2Presenter {
        /// <summary>
        /// Starting from Empty lets SetViewModel unsubscribe on the first call without a null
        /// check.
        /// </summary>
        private PaymentPageTemplateCardV2ViewModel _viewModel = PaymentPageTemplateCardV2ViewModel.Empty;
        private EventFilterByEventName _couponShownEventFilter;

        public PaymentPageTemplateCardV2CouponBadgePresenter(PresenterParameters parameters) : base(parameters) {}

        public Task SetData(PaymentPageTemplateCardV2ViewModel viewModel, bool shouldShowCouponAnimation, System.Threading.CancellationToken token) {
            SetViewModel(viewModel);

            // A single visible benefit gets no card-level badge, even with a promo code.
            if (!NeedShowCouponBadge()) {
                return Task.CompletedTask;
            }

            // We need to listen the animation to know when to show the coupon badge
            if (shouldShowCouponAnimation) {
                _viewModel.CouponAnimationStarted += OnCouponAnimationStarted;
                // Subscribing before watching the event means the badge is shown when the
                // animation starts, and "coupon_show" then finishes it.
                WatchCouponBadgeShownEvent();
                return Task.CompletedTask;
            }

            ShowCouponBadge(
                showSingleCouponAction: View.ShowSingleCouponBadge,
                showMultipleCouponsAction: View.ShowMultipleCouponsBadge);

            return Task.CompletedTask;
        }

        private void SetViewModel(PaymentPageTemplateCardV2ViewModel viewModel) {
            // Dropping the old model's subscription keeps a reused presenter from reacting to a
            // previous card.
            _viewModel.CouponAnimationStarted -= OnCouponAnimationStarted;
            _viewModel = viewModel;
        }

        private bool NeedShowCouponBadge() {
            return _viewModel.HasMultipleVisibleBenefits && _viewModel.HasVisibleBenefitsWithPromoCode;
        }

        private void WatchCouponBadgeShownEvent() {
            // Removing any earlier filter first keeps repeated SetData calls from stacking filters
            // on the view.
            UnwatchCouponBadgeShownEvent();

            // The lambda reads the _viewModel field when the event fires, so it uses whichever
            // model is current at that time.
            _couponShownEventFilter = new EventFilterByEventName("coupon_show", () => _viewModel.FinishCouponBadgeAnimation());
            View.Coupon.EventFilters.Add(_couponShownEventFilter);
        }

        private void UnwatchCouponBadgeShownEvent() {
            if (_couponShownEventFilter != null) {
                View.Coupon.EventFilters.Remove(_couponShownEventFilter);
                _couponShownEventFilter = null;
            }
        }

        private void OnCouponAnimationStarted() {
            // Detaching first makes this a one-shot reaction.
            _viewModel.CouponAnimationStarted -= OnCouponAnimationStarted;

            ShowCouponBadge(
                showSingleCouponAction: View.ShowSingleCouponBadgeAnimated,
                showMultipleCouponsAction: View.ShowMultipleCouponsBadgeAnimated);
        }

        private void ShowCouponBadge(System.Action showSingleCouponAction, System.Action showMultipleCouponsAction) {
            if (AreMultipleCouponsApplied()) {
                showMultipleCouponsAction.Invoke();
                return;
            }

            showSingleCouponAction.Invoke();
        }

        private bool AreMultipleCouponsApplied() {
            // Two or more visible promo-code benefits choose the multiple-coupons badge; exactly
            // one chooses the single badge.
            return _viewModel.GetVisibleBenefitsWithPromoCode().Length > 1;
        }
        
        protected override void OnViewDispose() {
            base.OnViewDispose();
            // Detaches the handler in case the animation never started.
            _viewModel.CouponAnimationStarted -= OnCouponAnimationStarted;
        }
    }
}
