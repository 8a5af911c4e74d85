/*
 * View contract for a payment page card that a presenter drives. It raises click events for a
 * single buy button or for a left and right pair. It exposes scene nodes and the game instance for
 * direct use, and offers text setters, show and hide pairs, and text getters. The bulk of its
 * methods follow a Container_State naming, where each call selects one visual state of the
 * container named before the underscore.
 */
using System;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.Model;
using BRITEVEX.Presenters.Presenter;

namespace PaymentPageTemplate.View
{
    public interface IPaymentPageTemplateCardView : IPresenterView
    {
        /// <summary>
        /// One event is for the single buy button; the other two match the left and right buttons
        /// of the two-button layout.
        /// </summary>
        event Action BuyButtonClicked;
        event Action LeftBuyButtonClicked;
        event Action RightBuyButtonClicked;

        /// <summary>
        /// Raw nodes and the game instance are exposed for callers that need to reach the scene
        /// beyond the methods below.
        /// </summary>
        IFramePulse FramePulse { get; }
        ControlNode TxtContainer { get; }
        Evtero.Scene.V3.Widgets.ButtonNode InfoBtn { get; }
        Evtero.Scene.V3.Widgets.ButtonNode BtnBack { get; }
        RasterizerNode KeyBenefitsContainer { get; }
        Evtero.Scene.V3.Widgets.ButtonNode BtnexpandArrow { get; }
        RasterizerNode ExtraBenefitsContainer { get; }
        ContainerNode Extra { get; }
        SpriteNode Special { get; }
        ControlNode Coupon { get; }
        MultilineBitmapTextNode BoosterInfo { get; }
        MultilineBitmapTextNode ExtraText { get; }
        ContainerNode PlaceIconContainer { get; }
        BitmapTextNode Text { get; }
        Evtero.Game GameInstance { get; }

        /// <summary>
        /// Title, price and description setters take ready-made strings, so formatting happens
        /// before the view is called.
        /// </summary>
        void SetTitleLine1Text(string message);
        void SetTitleLine1WasAmountText(string amount);
        void SetTitleLine1BoosterTimerText(string timeString);
        /// <summary>
        /// The SkuId is passed alongside the text, and the value defaults to an empty string.
        /// </summary>
        void SetTitleLine0Text(SkuId skuId, string value = "");
        void SetTitleLine0CountingText(string value);
        void SetRegularBuyButtonPriceText(string price);
        void SetBuyButtonWithDescriptionOldPriceText(string oldPrice);
        void SetDiscountedBuyButtonPriceText(string price);
        void SetPercentageDiscountText(string percentageDiscount);
        void SetWithDescriptionBuyButtonPriceText(string price);
        void SetLeftBuyButtonPriceText(string price);
        void SetRightBuyButtonPriceText(string price);
        void SetBuyButtonDescriptionText(string msg);
        void SetBuyButtonWithPriceDiscountDescriptionText(string msg);
        void SetLeftBuyButtonDescriptionText(string msg);
        void SetRightBuyButtonDescriptionText(string msg);
        /// <summary>
        /// Show and Hide pairs toggle single badges or indications. ShowPriceDiscount also takes
        /// the percentage text to display.
        /// </summary>
        void ShowMostPopular();
        void HideMostPopular();
        void ShowBestValue();
        void HideBestValue();
        void ShowPriceDiscount(string percentage);
        void HidePriceDiscount();
        void ShiftDiscountForMGAP();
        void ResetShiftDiscountForMGAP();
        /// <summary>
        /// These methods return text to the caller instead of setting it.
        /// </summary>
        string SubTitleGemsText();
        string SubTitleCoinsText();
        string SubTitleBoosterText();
        string LevelBoomBoosterInfoText();
        string MegaBonanzaBoosterInfoText();
        string StarDiceBoosterInfoText();
        void ShowSlotoBucksIndication();
        void HideSlotoBucksIndication();
        /// <summary>
        /// Each method from here on selects one state of the container named before its underscore.
        /// </summary>
        void PpOptionContainer_Static();
        void PpOptionContainer_PpShow();
        void PpOptionContainer_PpHide();
        void Body_KeyBenefitsOnly();
        void Body_ExpandBenefits();
        void Body_ShrinkBenefits();
        void Btn_expandArrow_Up();
        void TxtContainer_Middle();
        void TxtContainer_TopShow();
        void TxtContainer_MiddleShow();
        void TxtContainer_MiddleAnim();
        /// <summary>
        /// The buy area has four layouts. The two-button one pairs with the left and right setters
        /// and click events.
        /// </summary>
        void Buy_BuyButtonRegular();
        void Buy_BuyButtonWithDiscountPercent();
        void Buy_BuyButtonTwoWithDescription();
        void Buy_BuyButtonWithDescription();
        void PriceTxtContainer_RegularPrice();
        void PriceTxtContainer_DiscountPrice();
        void MgapContainer_Default();
        void MgapContainer_LuckySpin();
        void MgapContainer_CoctailBonus();
        void ContainerBadges_Static();
        void ContainerBadges_Hide();
        void ContainerBadges_Show();
        void Coupon_CouponShimmer();
        void Coupon_CouponApplied();
        void Coupon_CouponWithExtra();
        void Coupon_CouponWithExtraApplied();
        void IconContainer_Static();
        void IconContainer_Hide();
        void IconContainer_Show();
        void IconContainer_CouponApplied();
        /// <summary>
        /// Icon choices cover coins, gems, three boosters and a holder.
        /// </summary>
        void Icons_Coins();
        void Icons_Gems();
        void Icons_LevelBoom();
        void Icons_MegaBananza();
        void Icons_StarDice();
        void Icons_Holder();
        /// <summary>
        /// There are nine coin variants and six gem variants. Which one applies is decided by the
        /// caller.
        /// </summary>
        void CoinsContainer_Coins1();
        void CoinsContainer_Coins2();
        void CoinsContainer_Coins3();
        void CoinsContainer_Coins4();
        void CoinsContainer_Coins5();
        void CoinsContainer_Coins6();
        void CoinsContainer_Coins7();
        void CoinsContainer_Coins8();
        void CoinsContainer_Coins9();
        void GemsContainer_Gems1();
        void GemsContainer_Gems2();
        void GemsContainer_Gems3();
        void GemsContainer_Gems4();
        void GemsContainer_Gems5();
        void GemsContainer_Gems6();
        void ContainerBadgesSalePrice_Hide();
        void ContainerBadgesSalePrice_Show();
        /// <summary>
        /// The description variants match the LevelBoom, MegaBananza and StarDice icons.
        /// </summary>
        void DescriptionTxt_LevelBoomTxt();
        void DescriptionTxt_MegaBananzaTxt();
        void DescriptionTxt_StarDiceTxt();
    }
}
