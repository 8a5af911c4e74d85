/*
 * Simplified card view contract. It raises buy-click and expiry events and exposes a frame pulse
 * and the coupon node. It offers price, discount and timer setters, badge and indication toggles,
 * and one to four benefit slots.
 */
namespace PaymentPageTemplate.View
{
    using System;
    using Evtero;
    using Evtero.Scene.V3;
    using BRITEVEX.DynamicAssets.API;
    using BRITEVEX.Presenters.Presenter;

    public interface IPaymentPageTemplateCardViewV2 : IPresenterView, ICustomizableViewItem
    {
        event Action BuyButtonClicked;
        event Action Expired;

        IFramePulse FramePulse { get; }
        ControlNode Coupon { get; }

        void SetPrice(string text);
        void SetDiscountPercentage(double percentage);
        void ShowSlotoBucksIndication();
        void ShowLuckySpinIndication();
        void ShowSingleCouponBadge();
        void ShowSingleCouponBadgeAnimated();
        void ShowMultipleCouponsBadge();
        void ShowMultipleCouponsBadgeAnimated();
        void ShowCouponParticlesAnimation();
        /// <summary>
        /// These select a layout for one to four benefits. SetBenefit then places an icon container
        /// by index.
        /// </summary>
        void WithOneBenefit();
        void WithTwoBenefits();
        void WithThreeBenefits();
        void WithFourBenefits();
        void SetBenefit(int index, ContainerNode icon);
        /// <summary>
        /// The timer takes a TimeSpan, so turning it into text is up to the view.
        /// </summary>
        void SetTimerText(TimeSpan timeToFinish);
        void SetRemainingPurchaseCount(int count);
        void SetShowTimerAndPurchaseLimitState();
        void FireTimerEnded();
        void ShowSaleBadge();
        void HideSaleBadge();
    }
}
