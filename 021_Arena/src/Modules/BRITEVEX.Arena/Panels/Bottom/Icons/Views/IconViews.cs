/*
 * Drives the gifts icon of the bottom bar. UpdateGiftCounter turns the pending item counts into a
 * total, and that total sets the notification badge, its number text, and the special and coupon
 * tags. The same total and tag flags are later read by the click handler when it logs analytics.
 * The view also implements several promotion, cashback, golden bonus and video ad interfaces by
 * posting named state machine events to child nodes found in InitializeComponents, and it returns
 * itself wherever those interfaces ask for a sub-view.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Src.Utils;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Panels.Promotion.Bottom;
using BRITEVEX.Arena.UiConfigurations;
using SM.Localization.API.PluralText;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Cashback;
using BRITEVEX.SlotoCards.GoldenBonus;
using System;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views {
    [SceneResource(@"BottomBar/Icons/sceneGiftsIcon.object")]
    public class GiftIconView : UIControlV3, IGiftIconView, IGiftPromotionView, IGiftPromotionTooltipsView, IBottomPanelGiftPromotionsView,
        ICashbackIndication, IGoldenBonusIndication, IVideoAdGiftItemView {

        #region Fields

        /// <summary>
        /// Used only by the click handler to log the two click events.
        /// </summary>
        readonly RenvatraAnalytics _analytics;

        /// <summary>
        /// Last total computed by UpdateGiftCounter; it stays 0 until the first update.
        /// </summary>
        int _giftCount;
        /// <summary>
        /// Tag flags remembered so a click can report which tags were visible; both are false
        /// before the first update.
        /// </summary>
        bool _specialIndicationShown;
        bool _couponIndicationShown;

        #endregion

        #region Components

        public ButtonNode _iconBtn;
        public ControlNode _cashbackIndication;
        public ControlNode _goldenBonusIndication;
        public ControlNode _giftsPromo;
        public ControlNode _videoAd;

        public BitmapTextNode _txtGifts;
        public ControlNode _notification;
        public ControlNode _special;
        public ControlNode _coupon;
        public MultilineBitmapTextNode _txtFreCoMain;
        public MultilineBitmapTextNode _txtFreCoBack;

        public BitmapTextNode _mysteryGiftTxtBack;
        public BitmapTextNode _mysteryGiftTxtMain;
        public BitmapTextNode _todayTxtBack;
        public BitmapTextNode _todayTxtMain;

        public BitmapTextNode _numberTxt;

        #endregion

        #region Events

        public event Action GiftsButtonClicked = () => { };
        public event Action GiftsCountUpdated = () => { };

        #endregion

        #region Ctor

        /// <summary>
        /// Subscribing here relies on _iconBtn having been assigned by InitializeComponents before
        /// this body runs; Dispose removes the same handler.
        /// </summary>
        public GiftIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, RenvatraAnalytics analytics) : base(rootNode, contentManager) {
            _analytics = analytics;
            _iconBtn.Clicked += HandleButtonGiftsClicked;
        }

        #endregion

        /// <summary>
        /// Exposes the stored total, which does not include special bonuses.
        /// </summary>
        public int GiftsCount => _giftCount;

        /// <summary>
        /// Must run on the main thread. The total adds gifts, bonuses, promo codes and video ads
        /// but not specialBonusesCount. For example, counts 3, 2, 5, 1 and 0 give 3+2+1+0 = 6, so
        /// the small badge is shown with its number text. Both tags are shown because the total and
        /// the special and promo counts are all non-zero.
        /// </summary>
        public void UpdateGiftCounter(int giftsCount, int bonusesCount, int specialBonusesCount, int promoCodesCount, int videoAdsCount) {
            Guard.EnsureThread(Guard.ThreadType.Main);
            _giftCount = giftsCount + bonusesCount + promoCodesCount + videoAdsCount;
            // A zero total hides the badge and clears the number rather than showing 0.
            if (_giftCount == 0) {
                Notification_NotificationHide();
                _numberTxt.TextLineRenderer.Text = string.Empty;
            }
            else {
                // Any non-zero total below 100 selects the small badge, including a negative one;
                // a total of 150 selects the big badge.
                if (_giftCount < 100) {
                    Notification_ShowSmall();
                } else {
                    Notification_ShowBig();
                }

                _numberTxt.TextLineRenderer.Text = _giftCount.ToCommaSeparatedString();
            }

            // Both tags take the combined total, so special bonuses alone with a total of 0 still
            // hide the special tag.
            ConfigureSpecialTag(_giftCount, specialBonusesCount);
            ConfigureCouponTag(_giftCount, promoCodesCount);

            // Raised on every call after all badge and tag events have been posted, even when the
            // total has not changed.
            GiftsCountUpdated.Invoke();
        }

        /// <summary>
        /// Stores the flag before posting, so the click handler reports the state most recently
        /// requested.
        /// </summary>
        void ConfigureSpecialTag(int giftsCount, int specialBonusesCount) {
            _specialIndicationShown = giftsCount != 0 && specialBonusesCount != 0;
            if (_specialIndicationShown) {
                Special_ShowSpecial();
            }
            else {
                Special_HideSpecial();
            }
        }

        void ConfigureCouponTag(int giftsCount, int promoCodesCount) {
            _couponIndicationShown = giftsCount != 0 && promoCodesCount != 0;
            if (_couponIndicationShown) {
                Coupon_ShowlCoupon();
            }
            else {
                Coupon_HideCoupon();
            }
        }

        /// <summary>
        /// Subscribers are notified first, then two analytics events are logged with values from
        /// the last counter update.
        /// </summary>
        void HandleButtonGiftsClicked() {

            GiftsButtonClicked();

            // Tags are reported as the strings "1" or "0".
            var couponTagState = _couponIndicationShown ? "1" : "0";
            var specialTagState = _specialIndicationShown ? "1" : "0";

            _analytics.LogEvent(ES.BottomPanelGiftIconClickEvent(couponTagState, specialTagState, _giftCount.ToString()));
            // The "D" format writes the enum member as its numeric value rather than its name.
            _analytics.LogEvent(ES.BottomPanelIconClickedEvent(UiConfigurations.Settings.FeatureIcon.Gifts.ToString("D")));
        }

        public AbstractNode IconNode => this;

        public void ShowGiftsBadge() {
            GiftsPromo_FreeCoinsPromoShow();
        }

        /// <summary>
        /// The first text is uppercased onto both the main and back nodes. The second text is used
        /// as a format string with the multiplier as argument 0. For example, a template "{0}x
        /// today" with multiplier 3 gives "3X TODAY".
        /// </summary>
        public void ShowMysteryGiftBadge(MysteryGiftMultiplier data) {
            GiftsPromo_MysteryGiftPromoShow();
            _mysteryGiftTxtMain.TextLineRenderer.Text = data.indicationSide1Text.ToUpper();
            _mysteryGiftTxtBack.TextLineRenderer.Text = data.indicationSide1Text.ToUpper();
            // ToUpper uses the current culture, and string.Format throws if the template refers to
            // an argument index above 0.
            _todayTxtMain.TextLineRenderer.Text = string.Format(data.indicationSide2Text, data.multiplier).ToUpper();
            _todayTxtBack.TextLineRenderer.Text = string.Format(data.indicationSide2Text, data.multiplier).ToUpper();
        }

        public void HideGiftBadge() {
            GiftsPromo_PromoHide();
        }

        /// <summary>
        /// The view serves as its own promotion view and tooltip view.
        /// </summary>
        public IGiftPromotionView GiftPromotionView => this;

        public IGiftPromotionTooltipsView GiftPromotionTooltipView => this;

        public void ShowCashBackIndication() {
            CashbackIndication_ShowCashbackIndication();
        }

        /// <summary>
        /// Hiding returns the indication node to its default state instead of posting a separate
        /// hide event.
        /// </summary>
        public void HideCashBackIndication() {
            CashbackIndication_Default();
        }

        public void ShowGoldenBonusIndication() {
            GoldenBonusIndication_ShowGoldenBonusIndication();
        }

        /// <summary>
        /// As with cashback, hiding posts the default state event.
        /// </summary>
        public void HideGoldenBonusIndication() {
            GoldenBonusIndication_Default();
        }

        public void ShowVideoAdItem() {
            VideoAd_Show();
        }

        public void HideVideoAdItem() {
            VideoAd_Hide();
        }

        /// <summary>
        /// The click handler is removed only on explicit disposal; the base class is disposed in
        /// both cases.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                _iconBtn.Clicked -= HandleButtonGiftsClicked;
            }

            base.Dispose(disposing);
        }

        public void ShowCoinsGiftBadge() {
        }

        public void ShowOpenNowBadge() {
        }

        public void ShowJumboTooltip(bool sharing, string text) {
        }

        public void ShowJumboFreeCoinsTooltip() {
        }

        public void HideJumboTooltip() {
        }

        public void ShowMysteryGiftIntroTooltip() {
        }

        public void ShowMysteryGiftTooltip(MysteryGiftMultiplier data, bool shared) {
        }

        public void IconBtn_Up() {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void IconBtn_Disable() {
            _iconBtn.PostStateMachineEvent("disable");
        }

        /// <summary>
        /// Each of these helpers posts one named event to a child node's state machine; the string
        /// has to match an event name defined on that node.
        /// </summary>
        public void Notification_NotificationHide() {
            _notification.PostStateMachineEvent("NotificationHide");
        }

        public void Notification_ShowSmall() {
            _notification.PostStateMachineEvent("ShowSmall");
        }

        public void Notification_ShowBig() {
            _notification.PostStateMachineEvent("ShowBig");
        }

        public void Special_HideSpecial() {
            _special.PostStateMachineEvent("HideSpecial");
        }

        public void Special_ShowSpecial() {
            _special.PostStateMachineEvent("ShowSpecial");
        }

        public void Coupon_HideCoupon() {
            _coupon.PostStateMachineEvent("HideCoupon");
        }

        public void Coupon_ShowlCoupon() {
            _coupon.PostStateMachineEvent("ShowlCoupon");
        }

        public void CashbackIndication_Default() {
            _cashbackIndication.PostStateMachineEvent("default");
        }

        public void CashbackIndication_ShowCashbackIndication() {
            _cashbackIndication.PostStateMachineEvent("ShowCashbackIndication");
        }

        public void GoldenBonusIndication_Default() {
            _goldenBonusIndication.PostStateMachineEvent("default");
        }

        public void GoldenBonusIndication_ShowGoldenBonusIndication() {
            _goldenBonusIndication.PostStateMachineEvent("ShowGoldenBonusIndication");
        }

        public void GiftsPromo_PromoHide() {
            _giftsPromo.PostStateMachineEvent("PromoHide");
        }

        public void GiftsPromo_FreeCoinsPromoShow() {
            _giftsPromo.PostStateMachineEvent("FreeCoinsPromoShow");
        }

        public void GiftsPromo_MysteryGiftPromoShow() {
            _giftsPromo.PostStateMachineEvent("MysteryGiftPromoShow");
        }

        public void VideoAd_Hide() {
            _videoAd.PostStateMachineEvent("Hide");
        }

        public void VideoAd_Show() {
            _videoAd.PostStateMachineEvent("Show");
        }

        /// <summary>
        /// Top-level nodes are searched under the scene object and the rest under their parent
        /// field. The parent must therefore be assigned before its children, for example
        /// _notification before _numberTxt and _giftsPromo before its text nodes.
        /// </summary>
        protected override void InitializeComponents() {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _cashbackIndication = _sceneObject.FindById<ControlNode>("CashbackIndication");
            _goldenBonusIndication = _sceneObject.FindById<ControlNode>("GoldenBonusIndication");
            _giftsPromo = _sceneObject.FindById<ControlNode>("GiftsPromo");
            _videoAd = _sceneObject.FindById<ControlNode>("VideoAd");
            _txtGifts = _iconBtn.FindById<BitmapTextNode>("txtGifts");
            _notification = _iconBtn.FindById<ControlNode>("Notification");
            _special = _iconBtn.FindById<ControlNode>("Special");
            _coupon = _iconBtn.FindById<ControlNode>("Coupon");
            _txtFreCoMain = _giftsPromo.FindById<MultilineBitmapTextNode>("txtFreCoMain");
            _txtFreCoBack = _giftsPromo.FindById<MultilineBitmapTextNode>("txtFreCoBack");
            _mysteryGiftTxtBack = _giftsPromo.FindById<BitmapTextNode>("mysteryGiftTxtBack");
            _mysteryGiftTxtMain = _giftsPromo.FindById<BitmapTextNode>("mysteryGiftTxtMain");
            _todayTxtBack = _giftsPromo.FindById<BitmapTextNode>("TodayTxtBack");
            _todayTxtMain = _giftsPromo.FindById<BitmapTextNode>("TodayTxtMain");
            _numberTxt = _notification.FindById<BitmapTextNode>("NumberTxt");
            base.InitializeComponents();
        }

    }
}
