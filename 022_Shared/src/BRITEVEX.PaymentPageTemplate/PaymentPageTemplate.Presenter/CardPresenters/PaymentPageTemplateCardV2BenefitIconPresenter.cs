/*
 * Fills one benefit icon on a card: coins and gems amounts with their was-amount, sale badge and
 * coupon badge, card counts, or a small layout. Coins and gems share one routine that takes the
 * view's per-currency state setters as delegates. When a coupon animation is requested, it first
 * shows the pre-coupon state and attaches one-shot handlers to the card view model. When the
 * animation starts, the coupon badge appears. When the badge animation finishes, the sale
 * percentage and final amount count up to their coupon values over a set duration. The view's
 * "coupon_show" event ends the badge animation through the same view model.
 */
using System;
using Evtero;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.View.Benefits;
using PaymentPageTemplate.ViewModel;
using SYDENOR.Common;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardV2BenefitIconPresenter : PresenterBase<IPaymentPageTemplateBenefitView> {
        /// <summary>
        /// Shared with the card's other presenters; its coupon events coordinate the staged reveal.
        /// </summary>
        private readonly PaymentPageTemplateCardV2ViewModel _cardViewModel;

        /// <summary>
        /// Kept so OnViewDispose can detach the one-shot handlers if they never fired.
        /// </summary>
        private Action _onCouponAnimationStarted;
        private Action _onCouponBadgeAnimationFinished;

        public PaymentPageTemplateCardV2BenefitIconPresenter(PresenterParameters parameters, PaymentPageTemplateCardV2ViewModel cardViewModel) : base (parameters) {
            _cardViewModel = cardViewModel;
            // Registered once at construction, so the filter is in place before any coupon
            // animation runs.
            AttachCouponEventFilters();
        }

        public void AsCoinsBenefit(PaymentPageTemplateBenefitDataCoinsModel benefitData, bool canShowSaleBadge, bool canShowCouponBadge, bool shouldShowCouponAnimation) {
            AsDiscountableBenefit(
                benefitData,
                canShowSaleBadge,
                canShowCouponBadge,
                shouldShowCouponAnimation,
                View.SetCoinsDefaultState,
                View.SetCoinsWithSaleState,
                View.SetCoinsApplyingCouponState,
                View.SetCoinsAmount);
        }

        public void AsGemsBenefit(PaymentPageTemplateBenefitDataSecondCurrencyModel benefitData, bool canShowSaleBadge, bool canShowCouponBadge, bool shouldShowCouponAnimation) {
            AsDiscountableBenefit(
                benefitData,
                canShowSaleBadge,
                canShowCouponBadge,
                shouldShowCouponAnimation,
                View.SetGemsDefaultState,
                View.SetGemsWithSaleState,
                View.SetGemsApplyingCouponState,
                View.SetGemsAmount);
        }

        /// <summary>
        /// The view's single-line description is moved into the second multi-line slot, then
        /// cleared, so the icon text and that description appear on two lines.
        /// </summary>
        public void AsCardsBenefit(string totalCardsAmount, string iconText) {
            View.SetCardsAmount(totalCardsAmount);
            View.SetMultiLineDescription0(iconText);
            View.SetMultiLineDescription1(View.GetSingleLineDescription());
            View.SetSingleLineDescription(string.Empty);
        }

        public void AsSmallBenefit() {
            View.SetSmallBenefitState();
        }

        protected override void OnViewDispose() {
            base.OnViewDispose();

            if (_onCouponAnimationStarted != null) {
                _cardViewModel.CouponAnimationStarted -= _onCouponAnimationStarted;
            }

            if (_onCouponBadgeAnimationFinished != null) {
                _cardViewModel.CouponBadgeAnimationFinished -= _onCouponBadgeAnimationFinished;
            }
        }

        private void AttachCouponEventFilters() {
            View.Coupon.EventFilters.Add(new EventFilterByEventName("coupon_show", FinishCouponAnimation));
        }

        private void FinishCouponAnimation() {
            _cardViewModel.FinishCouponBadgeAnimation();
        }

        private void AsDiscountableBenefit(PaymentPageTemplateBenefitDataAmountBase benefitData,
            bool canShowSaleBadge,
            bool canShowCouponBadge,
            bool shouldShowCouponAnimation,
            Action setDefaultStateAction,
            Action showWasAmountAction,
            Action showWasAmountAnimatedAction,
            Action<double> setFinalAmountAction) {

            // The default state comes first, so the calls below change the icon from a known base
            // state.
            setDefaultStateAction.Invoke();

            ShowFinalAmount(benefitData, shouldShowCouponAnimation, setFinalAmountAction);

            // Skipped only when a promo code will be animated in; in that case the was-amount
            // appears after the badge animation, in its animated state.
            if (!benefitData.HasPromoCode || !shouldShowCouponAnimation) {
                TryShowWasAmount(benefitData, showWasAmountAction);
            }

            if (canShowSaleBadge) {
                // Without animation the badge shows the total including the coupon at once; with
                // animation it starts from the discount without the coupon.
                var includeCouponPercentage = !shouldShowCouponAnimation;
                TryShowSaleBadge(benefitData, includeCouponPercentage);
            }

            // The coupon badge is shown by the animation handlers, not here.
            if (shouldShowCouponAnimation) {
                AttachCouponAnimationEventHandlers(benefitData,
                    canShowSaleBadge,
                    canShowCouponBadge,
                    showWasAmountAnimatedAction,
                    setFinalAmountAction);
                return;
            }

            // With no animation the coupon badge goes straight to its visible state.
            if (canShowCouponBadge) {
                TryShowCouponBadge(benefitData,
                View.SetCouponWithPercentageVisibleState,
                View.SetCouponWithTextVisibleState);
            }
        }

        private static void ShowFinalAmount(
            PaymentPageTemplateBenefitDataAmountBase benefitData,
            bool shouldShowCouponAnimation,
            Action<double> setFinalAmountAction) {

            // During a promo-code animation the starting figure is WasAmount, which
            // AnimateFinalAmountChange later counts toward Amount.
            var amount = benefitData.HasPromoCode && shouldShowCouponAnimation
                ? benefitData.WasAmount
                : benefitData.Amount;

            setFinalAmountAction.Invoke(amount);
        }

        private void TryShowWasAmount(PaymentPageTemplateBenefitDataAmountBase benefitData, Action showWasAmountAction) {
            // Shown when there is either a sale discount or a promo code, since either makes the
            // old amount differ.
            if (benefitData.HasDiscount || benefitData.HasPromoCode) {
                showWasAmountAction.Invoke();
                View.SetWasAmount(benefitData.WasAmount);
            }
        }

        private void TryShowSaleBadge(PaymentPageTemplateBenefitDataAmountBase benefitData, bool includeCouponPercentage, bool hideWhenZeroDiscount = true) {
            var discountPercentage = includeCouponPercentage
                ? benefitData.TotalDiscountPercentage
                : benefitData.DiscountPercentage;

            View.SetSaleBadgeDiscountPercentage(discountPercentage);

            // Values at or below double.Epsilon, including 0, count as no discount; the percentage
            // is still written to the view before the badge is hidden.
            if (hideWhenZeroDiscount && discountPercentage <= double.Epsilon) {
                View.SetSaleBadgeHiddenState();
            } else {
                View.SetSaleBadgeVisibleState();
            }
        }

        private void TryShowCouponBadge(PaymentPageTemplateBenefitDataAmountBase benefitData, Action showCouponOnlyAction,
            Action showCouponWithSaleAction) {
            // Promo plus sale uses the text-style coupon state without a percentage. A promo code
            // alone uses the percentage state and writes PromocodePercentage.
            if (benefitData.HasPromoCode) {
                if (benefitData.HasDiscount) {
                    showCouponWithSaleAction.Invoke();
                    return;
                }

                showCouponOnlyAction.Invoke();
                View.SetCouponBadgeDiscountPercentage(benefitData.PromocodePercentage);
            }
        }

        private void AttachCouponAnimationEventHandlers(
            PaymentPageTemplateBenefitDataAmountBase benefitData,
            bool canShowSaleBadge,
            bool canShowCouponBadge,
            Action showWasAmountAnimatedAction,
            Action<double> setFinalAmountAction) {

            if (canShowCouponBadge) {
                // Only attached when the coupon badge may be shown, so the badge never appears
                // when it is not allowed.
                _onCouponAnimationStarted = () => {

                    // Detaching inside the handler makes it run once; a later -= in OnViewDispose
                    // is then harmless.
                    _cardViewModel.CouponAnimationStarted -= _onCouponAnimationStarted;

                    TryShowCouponBadge(benefitData,
                    View.SetCouponWithPercentageAppearingState,
                    View.SetCouponWithTextAppearingState);
                };

                _cardViewModel.CouponAnimationStarted += _onCouponAnimationStarted;
            }

            // Example: DiscountPercentage 20, TotalDiscountPercentage 30, WasAmount 1000, Amount
            // 1200 shows badge 20 and amount 1000 until this fires, then both count up, to 30 and
            // 1200.
            _onCouponBadgeAnimationFinished = () => {

                _cardViewModel.CouponBadgeAnimationFinished -= _onCouponBadgeAnimationFinished;

                if (canShowSaleBadge) {
                    // Zero-discount hiding is turned off, so a badge whose sale discount is 0
                    // stays visible and counts up from 0 to the coupon total.
                    TryShowSaleBadge(benefitData, includeCouponPercentage: false, hideWhenZeroDiscount: false);
                    AnimateSaleBadgePercentageChange(benefitData);
                }
                AnimateFinalAmountChange(benefitData, setFinalAmountAction);

                TryShowWasAmount(benefitData, showWasAmountAnimatedAction);
            };

            _cardViewModel.CouponBadgeAnimationFinished += _onCouponBadgeAnimationFinished;
        }

        private void AnimateSaleBadgePercentageChange(PaymentPageTemplateBenefitDataAmountBase benefitData) {
            var startValue = benefitData.DiscountPercentage;
            var endValue = benefitData.TotalDiscountPercentage;

            AnimateNumericValueChange(startValue, endValue, View.SetSaleBadgeDiscountPercentage);
        }

        private void AnimateFinalAmountChange(PaymentPageTemplateBenefitDataAmountBase benefitData,
            Action<double> setFinalAmountAction) {

            // Amounts are converted to double for the shared animator, which works in float.
            var startValue = (double) benefitData.WasAmount;
            var endValue = (double) benefitData.Amount;

            AnimateNumericValueChange(startValue, endValue, setFinalAmountAction);
        }

        private void AnimateNumericValueChange(double startValue, double endValue, Action<double> action) {
            var durationMs = PaymentPageFaceliftSettings.PromoCodeAnimationDurationMs;
            // Each frame passes the interpolated float value. The done callback passes the exact
            // double endValue, so the final value shown has no float rounding.
            new Animator(View.FramePulse).LinearInterpolationWithDone(
                durationMs,
                (float) startValue,
                (float) endValue,
                currentValue => action.Invoke(currentValue),
                (Func<float, float>) null,
                () => action.Invoke(endValue)
            );
        }
    }
}
