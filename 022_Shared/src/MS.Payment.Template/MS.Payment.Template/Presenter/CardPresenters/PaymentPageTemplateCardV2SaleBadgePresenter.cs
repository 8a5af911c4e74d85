/*
 * Drives a card's sale badge from a card view model. SetData stores the model and hides the badge
 * when several benefits are shown alongside a promo code, or when the number of visible discounted
 * benefits is not exactly one. Otherwise it shows the discount of that one benefit. When a coupon
 * animation is requested, the badge first shows only the benefit's own discount and subscribes to
 * the model's coupon-animation-finished event. The handler then unsubscribes and animates the
 * figure up to the total discount. The stored view model is state shared by SetData, that handler
 * and view disposal, which also drops the subscription.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.View;
using PaymentPageTemplate.ViewModel;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardV2SaleBadgePresenter : PresenterBase<IPaymentPageTemplateCardViewV2>, IPaymentPageTemplateCardV2Presenter
    {
        private PaymentPageTemplateCardV2ViewModel _viewModel = PaymentPageTemplateCardV2ViewModel.Empty;

        public PaymentPageTemplateCardV2SaleBadgePresenter(PresenterParameters parameters) : base(parameters)
        {
        }

        /// <summary>
        /// Runs synchronously and always returns an already completed task.
        /// </summary>
        public Task SetData(PaymentPageTemplateCardV2ViewModel viewModel, bool shouldShowCouponAnimation, CancellationToken token)
        {
            _viewModel = viewModel;

            if (!NeedShowSaleBadge())
            {
                View.HideSaleBadge();
                return Task.CompletedTask;
            }

            if (shouldShowCouponAnimation)
            {
                _viewModel.CouponBadgeAnimationFinished += AnimateSaleBadgePercentageChange;
            }

            var benefitData = GetFirstDiscountedBenefitData();
            // With a pending coupon animation the badge starts from the discount without the
            // coupon, giving the animation its starting value; otherwise the coupon-inclusive
            // total is shown at once.
            var includeCouponPercentage = shouldShowCouponAnimation ? false : true;
            TryShowSaleBadge(benefitData, includeCouponPercentage);

            return Task.CompletedTask;
        }

        private bool NeedShowSaleBadge()
        {
            // Если показываем несколько бенефитов, и хотя бы один из них с промокодом,
            // то процент общей скидки уже не показываем
            if (_viewModel.HasMultipleVisibleBenefits && _viewModel.HasVisibleBenefitsWithPromoCode)
            {
                return false;
            }

            // Если есть 1 бенефит со скидкой - ок, во всех остальных случаях
            // (0 скидок или несколько скидок) не показываем
            var discountedBenefits = _viewModel.GetVisibleBenefitsWithDiscount();
            return discountedBenefits.Length == 1;
        }

        private void AnimateSaleBadgePercentageChange()
        {
            // Unsubscribing first means each subscription triggers this handler once.
            _viewModel.CouponBadgeAnimationFinished -= AnimateSaleBadgePercentageChange;

            var benefitData = GetFirstDiscountedBenefitData();
            var pulseAnimator = new Evtero.Ext.Utils.Animator(View.FramePulse);

            // Fraction of the total that is reached before the coupon; for example, 20 out of a 50
            // percent total gives 0.4 as the start of the sweep.
            var progressBarEndPosition = (float) (benefitData.DiscountPercentage / benefitData.TotalDiscountPercentage);

            // Shows the pre-coupon value and keeps the badge visible even at zero, because the
            // figure is about to grow.
            TryShowSaleBadge(benefitData, false, false);
            pulseAnimator.LinearInterpolation((float) PaymentPageFaceliftSettings.PromoCodeAnimationDurationMs,
                                              progressBarEndPosition, 1f,
                                              f => ChangeSaleBadgePercentage(f, benefitData.TotalDiscountPercentage));
        }

        /// <summary>
        /// Converts an animation step back into a percentage; steps from 0.4 to 1 with a 50 percent
        /// total display 20 up to 50.
        /// </summary>
        private void ChangeSaleBadgePercentage(float changeStep, double endValue)
        {
            var p = changeStep * endValue;
            View.SetDiscountPercentage(p);
        }

        private void TryShowSaleBadge(PaymentPageTemplateBenefitDataAmountBase benefitData, bool includeCouponPercentage,
                                      bool hideWhenZeroDiscount = true)
        {
            var p = includeCouponPercentage ? benefitData.TotalDiscountPercentage : benefitData.DiscountPercentage;
            View.SetDiscountPercentage(p);

            // Zero or negative percentages hide the badge unless the caller passes false;
            // double.Epsilon is the smallest positive double, so only values above zero keep the
            // badge shown.
            if (hideWhenZeroDiscount && p <= double.Epsilon)
            {
                View.HideSaleBadge();
            }
            else
            {
                View.ShowSaleBadge();
            }
        }

        private PaymentPageTemplateBenefitDataAmountBase GetFirstDiscountedBenefitData()
        {
            var discountedBenefits = _viewModel.GetVisibleBenefitsWithDiscount();
            // SetData reaches this only after NeedShowSaleBadge has found exactly one discounted
            // benefit, so the first one is that benefit.
            var firstDiscountedBenefit = discountedBenefits.First();
            return firstDiscountedBenefit?.GetBenefitData<PaymentPageTemplateBenefitDataAmountBase>();
        }

        protected override void OnViewDispose()
        {
            base.OnViewDispose();

            // Removes a subscription that is still pending if the view is disposed before the
            // coupon animation ends; removing a handler that is not attached does nothing for C#
            // events.
            _viewModel.CouponBadgeAnimationFinished -= AnimateSaleBadgePercentageChange;
        }
    }
}
