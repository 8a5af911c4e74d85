/*
 * View contract for a single payment page benefit. A presenter drives it through named visual
 * states, text setters and numeric amount setters. It also exposes a frame pulse and the coupon
 * node.
 */
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.View.Benefits
{
    public interface IPaymentPageTemplateBenefitView : IPresenterView
    {
        IFramePulse FramePulse { get; }
        ControlNode Coupon { get; }

        /// <summary>
        /// Each Set...State method switches the view into one named state. Coins and gems each have
        /// a default, a sale and a coupon-applying state.
        /// </summary>
        void SetCoinsDefaultState();
        void SetCoinsWithSaleState();
        void SetCoinsApplyingCouponState();
        void SetGemsDefaultState();
        void SetGemsWithSaleState();
        void SetGemsApplyingCouponState();
        void SetSmallBenefitState();
        void SetSaleBadgeHiddenState();
        void SetSaleBadgeVisibleState();
        void SetCouponWithPercentageAppearingState();
        void SetCouponWithPercentageVisibleState();
        void SetCouponWithTextAppearingState();
        void SetCouponWithTextVisibleState();

        /// <summary>
        /// The single-line description is the only text that can be read back.
        /// </summary>
        void SetSingleLineDescription(string description);
        string GetSingleLineDescription();
        void SetMultiLineDescription0(string description);
        void SetMultiLineDescription1(string description);
        void SetCardsAmount(string description);
        /// <summary>
        /// Amounts and percentages are passed as doubles, so their formatting is left to the view.
        /// </summary>
        void SetCoinsAmount(double amount);
        void SetGemsAmount(double amount);
        void SetWasAmount(double amount);
        void SetCouponBadgeDiscountPercentage(double discountPercentage);
        void SetSaleBadgeDiscountPercentage(double discountPercentage);
    }
}
