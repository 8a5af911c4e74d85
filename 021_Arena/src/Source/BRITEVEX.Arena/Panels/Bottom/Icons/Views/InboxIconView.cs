/*
 * Drives the bottom-bar inbox icon. Public setters turn flags and a gift count into named
 * state-machine events on child nodes of the loaded scene, and the button's click is forwarded as
 * GiftsButtonClicked. InitializeComponents resolves every child node by id, and the constructor
 * then subscribes to the button, so it relies on that lookup having filled _iconBtn. The
 * free-coins and mystery-gift badges share one GiftsPromo node, so showing one replaces the other
 * instead of stacking. DisableButton disables the button and resets every badge except the
 * video-ad one.
 */
using System;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Analytics;
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/sceneGiftsIcon.object", ScreenConstructor.None, SceneVersion.Version2)]
    public class InboxIconView : UIControlV3, IVideoAdGiftItemView
    {
        private readonly RenvatraAnalytics _analytics;

        /// <summary>
        /// Starts with an empty handler, so raising the event never hits null, even before anyone
        /// subscribes.
        /// </summary>
        public event Action GiftsButtonClicked = () => { };

        /// <summary>
        /// InitializeComponents fills all of these node fields by id lookup, and the text nodes are
        /// found inside the button, promo or notification nodes. Until it runs they are null.
        /// </summary>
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

        #region Constructors

        public InboxIconView(ContainerNode rootNode, IHierarchicContentManager contentManager, RenvatraAnalytics analytics)
            : base(rootNode, contentManager)
        {
            _analytics = analytics;
            // Only InitializeComponents sets _iconBtn, so this line depends on that lookup having
            // run before the constructor body. Dispose removes the same handler.
            _iconBtn.Clicked += HandleButtonGiftsClicked;
        }
        #endregion Constructors

        /// <summary>
        /// Chooses the badge variant from the count. Zero hides the badge and clears the number,
        /// any other value below 100 picks the small badge, and the rest pick the big one. For
        /// example, 7 gives ShowSmall with text 7, and 1500 gives ShowBig with the text formatted
        /// by ToCommaSeparatedString.
        /// </summary>
        public void SetGiftCount(int giftsCount)
        {
            if (giftsCount == 0)
            {                
                Notification_NotificationHide();
                // Clearing the text as well means no old count stays in the node while the badge
                // is hidden.
                _numberTxt.TextLineRenderer.Text = string.Empty;
            }
            else
            {
                if (giftsCount < 100)
                    Notification_ShowSmall();
                else
                    Notification_ShowBig();

                _numberTxt.TextLineRenderer.Text = giftsCount.ToCommaSeparatedString();
            }
        }

        public void SetSpecialTag(bool isVisible)
        {
            if (isVisible)
                Special_ShowSpecial();
            else
                Special_HideSpecial();
        }

        public void SetPromoCodeTag(bool isVisible)
        {
            // The event name is sent exactly as written and must match a state defined in the
            // Coupon node's state machine in the scene.
            if (isVisible)
                Coupon_ShowlCoupon();
            else
                Coupon_HideCoupon();
        }

        /// <summary>
        /// Posts the same events as ShowVideoAdItem and HideVideoAdItem below.
        /// </summary>
        public void SetVideoAdTag(bool isVisible)
        {
            if (isVisible)
                VideoAd_Show();
            else
                VideoAd_Hide();
        }

        private void HandleButtonGiftsClicked()
        {
            GiftsButtonClicked();
        }

        /// <summary>
        /// The view is itself a node, so it returns itself as the icon's node.
        /// </summary>
        public AbstractNode IconNode
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// When isVisible is true, a non-null mysteryPromo selects the mystery-gift badge and null
        /// selects the free-coins badge. Both live on _giftsPromo, so one replaces the other, and
        /// false hides whichever is shown.
        /// </summary>
        public void SetGiftsBadge(bool isVisible, MysteryGiftMultiplier mysteryPromo = null)
        {
            if (isVisible)
            {
                if (mysteryPromo != null)
                    ShowMysteryGiftBadge(mysteryPromo);
                else
                    GiftsPromo_FreeCoinsPromoShow();
            }
            else
            {
                GiftsPromo_PromoHide();
            }
        }
        /// <summary>
        /// Puts the promo node into its mystery-gift state, then writes identical upper-cased text
        /// to each main/back pair of text nodes. The second pair uses indicationSide2Text as a
        /// format string with multiplier as argument 0. For example, the format {0}X TODAY with
        /// multiplier 3 gives 3X TODAY.
        /// </summary>
        private void ShowMysteryGiftBadge(MysteryGiftMultiplier data)
        {
            GiftsPromo_MysteryGiftPromoShow();
            _mysteryGiftTxtMain.TextRenderer.Text = data.indicationSide1Text.ToUpper();
            _mysteryGiftTxtBack.TextRenderer.Text = data.indicationSide1Text.ToUpper();
            _todayTxtMain.TextRenderer.Text = string.Format(data.indicationSide2Text, data.multiplier).ToUpper();
            _todayTxtBack.TextRenderer.Text = string.Format(data.indicationSide2Text, data.multiplier).ToUpper();
        }

        public void SetCashBackIndication(bool isVisible)
        {
            if (isVisible)
                CashbackIndication_ShowCashbackIndication();
            else
                CashbackIndication_Default();
        }

        public void SetGoldenBonusIndication(bool isVisible)
        {
            if (isVisible)
                GoldenBonusIndication_ShowGoldenBonusIndication();
            else
                GoldenBonusIndication_Default();
        }

        public void ShowVideoAdItem()
        {
            VideoAd_Show();
        }

        public void HideVideoAdItem()
        {
            VideoAd_Hide();
        }

        /// <summary>
        /// Removes the constructor's click handler only on explicit disposal, then lets the base
        /// class finish.
        /// </summary>
        protected override void Dispose(System.Boolean disposing)
        {
            if (disposing)
            {
                _iconBtn.Clicked -= HandleButtonGiftsClicked;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only restores the button's up state. Badges cleared by DisableButton stay hidden until
        /// their setters are called again.
        /// </summary>
        public void EnableButton()
        {
            IconBtn_Up();
        }

        /// <summary>
        /// Leaves the video-ad tag untouched, and hides the notification without clearing
        /// _numberTxt.
        /// </summary>
        public void DisableButton()
        {
            IconBtn_Disable();
            SetGiftsBadge(false);
            SetCashBackIndication(false);
            SetGoldenBonusIndication(false);
            SetSpecialTag(false);
            SetPromoCodeTag(false);
            Notification_NotificationHide();
        }

        /// <summary>
        /// This and each following one-line method post a single named event to one child node's
        /// state machine. The string must match a state machine event defined in the scene.
        /// </summary>
        public void IconBtn_Up()
        {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void IconBtn_Disable()
        {
            _iconBtn.PostStateMachineEvent("disable");
        }

        public void Notification_NotificationHide()
        {
            _notification.PostStateMachineEvent("NotificationHide");
        }

        public void Notification_ShowSmall()
        {
            _notification.PostStateMachineEvent("ShowSmall");
        }

        public void Notification_ShowBig()
        {
            _notification.PostStateMachineEvent("ShowBig");
        }

        public void Special_HideSpecial()
        {
            _special.PostStateMachineEvent("HideSpecial");
        }

        public void Special_ShowSpecial()
        {
            _special.PostStateMachineEvent("ShowSpecial");
        }

        public void Coupon_HideCoupon()
        {
            _coupon.PostStateMachineEvent("HideCoupon");
        }

        public void Coupon_ShowlCoupon()
        {
            _coupon.PostStateMachineEvent("ShowlCoupon");
        }

        public void CashbackIndication_Default()
        {
            _cashbackIndication.PostStateMachineEvent("default");
        }

        public void CashbackIndication_ShowCashbackIndication()
        {
            _cashbackIndication.PostStateMachineEvent("ShowCashbackIndication");
        }

        public void GoldenBonusIndication_Default()
        {
            _goldenBonusIndication.PostStateMachineEvent("default");
        }

        public void GoldenBonusIndication_ShowGoldenBonusIndication()
        {
            _goldenBonusIndication.PostStateMachineEvent("ShowGoldenBonusIndication");
        }

        public void GiftsPromo_PromoHide()
        {
            _giftsPromo.PostStateMachineEvent("PromoHide");
        }

        public void GiftsPromo_FreeCoinsPromoShow()
        {
            _giftsPromo.PostStateMachineEvent("FreeCoinsPromoShow");
        }

        public void GiftsPromo_MysteryGiftPromoShow()
        {
            _giftsPromo.PostStateMachineEvent("MysteryGiftPromoShow");
        }

        public void VideoAd_Hide()
        {
            _videoAd.PostStateMachineEvent("Hide");
        }

        public void VideoAd_Show()
        {
            _videoAd.PostStateMachineEvent("Show");
        }

        /// <summary>
        /// Order matters here. _iconBtn, _giftsPromo and _notification are found first because the
        /// later lookups search inside them, not the whole scene. base.InitializeComponents runs
        /// last, after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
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
