/*
 * Coordinates one card: it creates the card's seven part presenters on the same view, passes each
 * new view model to all of them at once, and exposes the view's buy click and expiry as its own
 * events. Buy clicks report the view model from the latest SetData. StartCouponAnimation forwards
 * to that model, whose coupon events the child presenters subscribe to during SetData, so it
 * belongs after SetData completes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PaymentPageTemplate.View;
using PaymentPageTemplate.ViewModel;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardV2RootPresenter : PresenterBase<IPaymentPageTemplateCardViewV2> {

        /// <summary>
        /// Empty default handlers let the events be raised without a null check.
        /// </summary>
        public event Action<PaymentPageTemplateCardV2ViewModel> BuyClicked = _ => {};
        public event Action Expired = () => { };
        
        private readonly IPaymentPageTemplateCardV2Presenter[] _childPresenters;
        private PaymentPageTemplateCardV2ViewModel _viewModel = PaymentPageTemplateCardV2ViewModel.Empty;

        /// <summary>
        /// Set by the view's Expired event; it stays true for this presenter once set.
        /// </summary>
        private bool _isExpired;
        public bool IsExpired => _isExpired;

        public PaymentPageTemplateCardV2RootPresenter(PresenterParameters parameters, IPresenterFactory presenterFactory) : base(parameters) {            
            // All children share this presenter's View. Each runs its own part of SetData, and
            // their effects on the view do not wait on one another.
            _childPresenters = new IPaymentPageTemplateCardV2Presenter[] {
                presenterFactory.Create<PaymentPageTemplateCardV2SaleBadgePresenter, IPaymentPageTemplateCardViewV2>(View),
                presenterFactory.Create<PaymentPageTemplateCardV2CouponBadgePresenter, IPaymentPageTemplateCardViewV2>(View),
                presenterFactory.Create<PaymentPageTemplateCardV2CouponParticlesPresenter, IPaymentPageTemplateCardViewV2>(View),
                presenterFactory.Create<PaymentPageTemplateCardV2BenefitsPresenter, IPaymentPageTemplateCardViewV2>(View),
                presenterFactory.Create<PaymentPageTemplateCardV2DynamicArtPresenter, IPaymentPageTemplateCardViewV2>(View),
                presenterFactory.Create<PaymentPageTemplateCardV2AvailabilityPresenter, IPaymentPageTemplateCardViewV2>(View),
                presenterFactory.Create<PaymentPageTemplateCardV2BuyButtonPresenter, IPaymentPageTemplateCardViewV2>(View)
            };

            View.BuyButtonClicked += OnBuyClicked;
            View.Expired += OnExpired;
        }

        private void OnExpired() {
            _isExpired = true;
            Expired();
        }

        private void OnBuyClicked() {
            BuyClicked(_viewModel);
        }

        public async Task SetData(PaymentPageTemplateCardV2ViewModel viewModel, bool shouldShowCouponAnimation, System.Threading.CancellationToken token) {
            // Stored first, so a buy click or StartCouponAnimation during the awaits uses the new
            // model.
            _viewModel = viewModel;

            // Each child starts in array order, and the returned task completes when every child's
            // SetData has completed; an exception from any child surfaces here.
            await Task.WhenAll(_childPresenters.Select(presenter => presenter.SetData(viewModel, shouldShowCouponAnimation, token)));
        }

        public void StartCouponAnimation() {
            // Forwards to the view model, whose coupon events the child presenters listen to.
            _viewModel.StartCouponAnimation();
        }

        protected override void OnViewDispose() {
            base.OnViewDispose();
            View.BuyButtonClicked -= OnBuyClicked;
            View.Expired -= OnExpired;
        }
    }
}
