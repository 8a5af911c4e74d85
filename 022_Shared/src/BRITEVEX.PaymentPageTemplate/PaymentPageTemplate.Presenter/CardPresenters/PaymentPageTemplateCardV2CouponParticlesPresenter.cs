/*
 * Plays the card's coupon particle effect once, when the view model starts its coupon animation.
 * It only subscribes when an animation was requested and the card has a visible benefit with a
 * promo code. It drops any subscription to a previous model on each SetData and on view disposal.
 */
using System.Threading.Tasks;
using PaymentPageTemplate.View;
using PaymentPageTemplate.ViewModel;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardV2CouponParticlesPresenter : PresenterBase<IPaymentPageTemplateCardViewV2>, IPaymentPageTemplateCardV2Presenter {
        private PaymentPageTemplateCardV2ViewModel _viewModel = PaymentPageTemplateCardV2ViewModel.Empty;
        
        public PaymentPageTemplateCardV2CouponParticlesPresenter(PresenterParameters parameters) : base(parameters) {}

        public Task SetData(PaymentPageTemplateCardV2ViewModel viewModel, bool shouldShowCouponAnimation, System.Threading.CancellationToken token) {
            SetViewModel(viewModel);

            // Both conditions must hold; otherwise no particles play for this data.
            if (shouldShowCouponAnimation && NeedShowCouponParticlesAnimation()) {
                _viewModel.CouponAnimationStarted += OnCouponAnimationStarted;
            }

            return Task.CompletedTask;
        }

        private void SetViewModel(PaymentPageTemplateCardV2ViewModel viewModel) {
            // Empty is the starting value, so this unsubscribe needs no null check.
            _viewModel.CouponAnimationStarted -= OnCouponAnimationStarted;
            _viewModel = viewModel;
        }

        private bool NeedShowCouponParticlesAnimation() {
            return _viewModel.HasVisibleBenefitsWithPromoCode;
        }

        private void OnCouponAnimationStarted() {
            // Unsubscribing inside the handler keeps the effect from replaying if the animation
            // starts again.
            _viewModel.CouponAnimationStarted -= OnCouponAnimationStarted;
            View.ShowCouponParticlesAnimation();
        }
        
        protected override void OnViewDispose() {
            base.OnViewDispose();
            _viewModel.CouponAnimationStarted -= OnCouponAnimationStarted;
        }
    }
}
