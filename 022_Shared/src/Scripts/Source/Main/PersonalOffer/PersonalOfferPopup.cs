/*
 * Shows a personal offer popup from a V3 scene resource and fills its nodes from a
 * PersonalOfferViewModel. The constructor subscribes to _cancelBtn and _buyBtn in its body, so
 * InitializeComponents must already have assigned those fields during base construction. SetData
 * sets the buy button text first, then either hides the coin texts for journey offers or fills the
 * coin amount, the previous amount and the discount badges. Most visual changes are made by
 * posting named events to node state machines through the one-line helpers, instead of toggling
 * nodes directly. The buy button only raises BuyPersonalOfferClicked; closing happens only through
 * cancel or back.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Renderers;
using Evtero.Scene;
using Evtero.Scene.V3;
using PaymentPageTemplate.API;
using SYDENOR.Common.UI;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PersonalOffers.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using BRITEVEX.TextResources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.Utils;

// ReSharper disable InconsistentNaming

namespace BRITEVEX.Shared.PersonalOffers.View
{
    [SceneResource("PersonalOfferFacelift/scenePersonalOfferFacelift@.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class PersonalOfferPopup : PopupV3<Unit>
    {
        /// <summary>
        /// Used only by SetBuyButtonText, to format non-gem prices together with their currency
        /// sign.
        /// </summary>
        private readonly ICurrencyFormatter _currencyFormatter;

        /// <summary>
        /// Starts with an empty delegate, so clicking buy with no subscriber does not throw a
        /// NullReferenceException.
        /// </summary>
        public event Action BuyPersonalOfferClicked = () => {};

        /// <summary>
        /// Assigned by InitializeComponents from scene ids; any node missing from the scene makes
        /// later access to it fail.
        /// </summary>
        public ControlNode _defaultBackground;
        public ContainerNode _dynamicBackground;
        public ButtonNode _buyBtn;
        public ControlNode _saleBadge;
        public ControlNode _wasCoins;
        public BitmapTextNode _txtCoins;
        public ButtonNode _cancelBtn;
        public ContainerNode _timer;
        public ControlNode _extraBenefitsBoxContainer;
        public ControlNode _buyBtnBackground;
        public BitmapTextNode _txtBuy0;
        public BitmapTextNode _txtBuySlotoBucks0;
        public BitmapTextNode _txtBuyGems;
        public ControlNode _slotoBucksIndication;
        public BitmapTextNode _coinsTxtSale;
        public BitmapTextNode _txtSale;
        public BitmapTextNode _text_coupon;
        public BitmapTextNode _discountTextCoins;
        public BitmapTextNode _discountCoins;
        public BitmapTextNode _discountTextWas;
        public BitmapTextNode _simpleCoinsTxt;
        public BitmapTextNode _txtTimer;
        public ContainerNode _extraBenefitsBox;
        /// <summary>
        /// Holds every node under the sale badge with this id, not just the first match.
        /// </summary>
        public IReadOnlyCollection<BitmapTextNode> _saleBadgecoupon;
        public IReadOnlyCollection<BitmapTextNode> _saleBadgeapplied;

        public PersonalOfferPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager, ICurrencyFormatter currencyFormatter)
            : base(rootSceneObject, contentManager)
        {
            _currencyFormatter = currencyFormatter;

            // Cancel ends the popup with the Unit.Nothing result; the same call is used by
            // OnBackButton.
            _cancelBtn.Clicked += () =>
            {
                DoClose(Unit.Nothing);
            };
            _buyBtn.Clicked += () =>
            {
                // Do not close popup, because it should be hidden at different states of shopping
                BuyPersonalOfferClicked();
            };
        }

        /// <summary>
        /// Lets callers put extra benefit content into the box found inside the container node.
        /// </summary>
        public ContainerNode ExtraBenefitsContainer => _extraBenefitsBox;

        /// <summary>
        /// Does not post a sale badge event when HasJourneyBenefit is true, so the badge keeps
        /// whatever state it had before.
        /// </summary>
        public void SetData(PersonalOfferViewModel personalOffer)
        {
            SetBuyButtonText(personalOffer);

            if (personalOffer.HasJourneyBenefit)
            {
                HideCoinsFinalAmount();
                HideCoinsWasAmount();
            }
            else
            {
                PaymentPageTemplateBenefitDataCoinsModel coinsBenefit = personalOffer.CoinsBenefit;

                SetCoinsFinalAmount(personalOffer.CoinsAmount);
                TryShowCoinsWasAmount(coinsBenefit);
                TryShowDiscountBadges(coinsBenefit);
            }
        }

        /// <summary>
        /// Each call adds another image node to _dynamicBackground without removing earlier ones.
        /// The default background is hidden and nothing here shows it again.
        /// </summary>
        public void SetCustomBackground(Stream backgroundStream)
        {
            var image = new ImageStreamNode(Game);
            image.SetStream(backgroundStream);

            _dynamicBackground.AddChild(image);
            _defaultBackground.Hidden = true;
        }

        /// <summary>
        /// The hh specifier gives the hours component (0–23), so days are dropped: 1 day 2 h 3 min
        /// 4 s shows as "02:03:04".
        /// </summary>
        public void SetTimerText(TimeSpan timeSpan)
        {
            string timerText = timeSpan.ToString(@"hh\:mm\:ss", CultureInfo.InvariantCulture);
            _txtTimer.TextLineRenderer.Text = timerText;
        }

        protected override void OnBackButton()
        {
            DoClose(Unit.Nothing);
        }

        private void HideCoinsFinalAmount()
        {
            _txtCoins.Hidden = true;
        }

        private void HideCoinsWasAmount()
        {
            _wasCoins.Hidden = true;
        }

        /// <summary>
        /// Writes the coin symbol, a space and the amount as formatted by ToCommaSeparatedString.
        /// The invariant culture affects only the composite format string.
        /// </summary>
        private void SetCoinsFinalAmount(long amount)
        {
            _txtCoins.TextLineRenderer.Text = string.Format(CultureInfo.InvariantCulture, "{0} {1}", AppResources.CoinSymbol, amount.ToCommaSeparatedString());
        }

        /// <summary>
        /// With a discount or a promo code, the previous amount goes into _discountCoins and no
        /// state event is posted, so _wasCoins keeps its current state. Otherwise the "coins" event
        /// is posted.
        /// </summary>
        private void TryShowCoinsWasAmount(PaymentPageTemplateBenefitDataCoinsModel coinsBenefit)
        {
            if (coinsBenefit.HasDiscount || coinsBenefit.HasPromoCode)
            {
                _discountCoins.TextLineRenderer.Text = coinsBenefit.WasAmount.ToCommaSeparatedLineThroughStringWithFractional();
            }
            else
            {
                WasCoins_Coins();
            }
        }

        /// <summary>
        /// Checks the cases from most to least specific. Both flags use TotalDiscountPercentage in
        /// _txtSale and the combined badge, and _text_coupon stays unchanged. Discount only uses
        /// DiscountPercentage. Promo only writes PromocodePercentage into the coupon text. With
        /// neither flag no event is posted.
        /// </summary>
        private void TryShowDiscountBadges(PaymentPageTemplateBenefitDataCoinsModel coinsBenefit)
        {
            if (coinsBenefit.HasDiscount && coinsBenefit.HasPromoCode)
            {
                SetSaleBadgePercentage(coinsBenefit.TotalDiscountPercentage);
                SaleBadge_ShowBadgeAndCoupon();
            }
            else if (coinsBenefit.HasDiscount)
            {
                SetSaleBadgePercentage(coinsBenefit.DiscountPercentage);
                SaleBadge_ShowBadge();
            }
            else if (coinsBenefit.HasPromoCode)
            {
                SetCouponBadgePercentage(coinsBenefit.PromocodePercentage);
                SaleBadge_ShowCoupon();
            }
        }

        private void SetSaleBadgePercentage(double percentage)
        {
            _txtSale.TextLineRenderer.Text = percentage.ToCommaSeparatedString();
        }

        private void SetCouponBadgePercentage(double percentage)
        {
            _text_coupon.TextLineRenderer.Text = percentage.ToCommaSeparatedString();
        }

        /// <summary>
        /// Resets the indicator to "default" first, so a "show" posted by an earlier call does not
        /// persist. Gems prices show the raw Cost. Other currencies show SlotoBucksCost or Cost
        /// through the formatter, depending on CanBePurchaseWithSlotoBucks. This method only ever
        /// sets Hidden to true.
        /// </summary>
        private void SetBuyButtonText(PersonalOfferViewModel personalOffer)
        {
            SlotoBucksIndication_Default();

            if (personalOffer.PaymentOptionCurrencyId == CurrencyId.Gems)
            {
                _txtBuy0.Hidden = true;
                _txtBuySlotoBucks0.Hidden = true;
                _txtBuyGems.TextLineRenderer.Text = personalOffer.Cost.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                _txtBuyGems.Hidden = true;

                if (personalOffer.CanBePurchaseWithSlotoBucks)
                {
                    _txtBuy0.Hidden = true;
                    _txtBuySlotoBucks0.TextLineRenderer.Text = _currencyFormatter.FormatWithSign(personalOffer.SlotoBucksCost, personalOffer.PaymentOptionCurrencyId);
                    SlotoBucksIndication_Show();
                }
                else
                {
                    _txtBuySlotoBucks0.Hidden = true;
                    _txtBuy0.TextLineRenderer.Text = _currencyFormatter.FormatWithSign(personalOffer.Cost, personalOffer.PaymentOptionCurrencyId);
                }
            }
        }
		/// <summary>
		/// Each helper posts a fixed event name to one node's state machine. The string has to
		/// match an event defined for that node in the scene, and the code does not check this.
		/// </summary>
		public void DefaultBackground_Default() => _defaultBackground.PostStateMachineEvent("default");
		public void DefaultBackground_Left() => _defaultBackground.PostStateMachineEvent("left");
		public void DefaultBackground_Center() => _defaultBackground.PostStateMachineEvent("center");
		public void DefaultBackground_Right() => _defaultBackground.PostStateMachineEvent("right");
		public void BuyBtn_NoSoundHover() => _buyBtn.PostStateMachineEvent("noSoundHover");
		public void BuyBtn_YesSoundHover() => _buyBtn.PostStateMachineEvent("yesSoundHover");
		public void BuyBtn_Up() => _buyBtn.PostStateMachineEvent("up");
		public void BuyBtn_Dis() => _buyBtn.PostStateMachineEvent("dis");
		public void BuyBtnBackground_Default() => _buyBtnBackground.PostStateMachineEvent("default");
		public void BuyBtnBackground_DynamicBtn() => _buyBtnBackground.PostStateMachineEvent("dynamicBtn");
		public void SlotoBucksIndication_Default() => _slotoBucksIndication.PostStateMachineEvent("default");
		public void SlotoBucksIndication_Show() => _slotoBucksIndication.PostStateMachineEvent("show");
		public void SaleBadge_Default() => _saleBadge.PostStateMachineEvent("default");
		public void SaleBadge_ShowBadge() => _saleBadge.PostStateMachineEvent("showBadge");
		public void SaleBadge_ShowBadgeAndCoupon() => _saleBadge.PostStateMachineEvent("showBadgeAndCoupon");
		public void SaleBadge_ShowCoupon() => _saleBadge.PostStateMachineEvent("showCoupon");
		public void WasCoins_WasCoins() => _wasCoins.PostStateMachineEvent("wasCoins");
		public void WasCoins_Coins() => _wasCoins.PostStateMachineEvent("coins");
		public void CancelBtn_NoSoundHover() => _cancelBtn.PostStateMachineEvent("noSoundHover");
		public void CancelBtn_YesSoundHover() => _cancelBtn.PostStateMachineEvent("yesSoundHover");
		public void CancelBtn_Up() => _cancelBtn.PostStateMachineEvent("up");

		/// <summary>
		/// These event names are capitalized, unlike the others, and must match the scene exactly.
		/// </summary>
		public void ExtraBenefitsBoxContainer_ShowExtraBenefitsBox() => _extraBenefitsBoxContainer.PostStateMachineEvent("ShowExtraBenefitsBox");
		public void ExtraBenefitsBoxContainer_HideExtraBenefitsBox() => _extraBenefitsBoxContainer.PostStateMachineEvent("HideExtraBenefitsBox");
 
        /// <summary>
        /// Top-level nodes are looked up from _sceneObject, and the rest are looked up inside a
        /// parent node. Each parent must be assigned before its children: _buyBtn before the buy
        /// texts, _saleBadge before its texts, _wasCoins, _timer and _extraBenefitsBoxContainer
        /// likewise. base.InitializeComponents runs only after all fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _defaultBackground = _sceneObject.FindById<ControlNode>("defaultBackground");
            _dynamicBackground = _sceneObject.FindById<ContainerNode>("dynamicBackground");
            _buyBtn = _sceneObject.FindById<ButtonNode>("buyBtn");
            _saleBadge = _sceneObject.FindById<ControlNode>("saleBadge");
            _wasCoins = _sceneObject.FindById<ControlNode>("wasCoins");
            _txtCoins = _sceneObject.FindById<BitmapTextNode>("txtCoins");
            _cancelBtn = _sceneObject.FindById<ButtonNode>("cancelBtn");
            _timer = _sceneObject.FindById<ContainerNode>("timer");
            _extraBenefitsBoxContainer = _sceneObject.FindById<ControlNode>("ExtraBenefitsBoxContainer");
            _buyBtnBackground = _buyBtn.FindById<ControlNode>("buyBtnBackground");
            _txtBuy0 = _buyBtn.FindById<BitmapTextNode>("txtBuy0");
            _txtBuySlotoBucks0 = _buyBtn.FindById<BitmapTextNode>("txtBuySlotoBucks0");
            _txtBuyGems = _buyBtn.FindById<BitmapTextNode>("txtBuyGems");
            _slotoBucksIndication = _buyBtn.FindById<ControlNode>("slotoBucksIndication");
            _coinsTxtSale = _saleBadge.FindById<BitmapTextNode>("coinsTxtSale");
            _txtSale = _saleBadge.FindById<BitmapTextNode>("txtSale");
            _text_coupon = _saleBadge.FindById<BitmapTextNode>("text_coupon");
            _discountTextCoins = _wasCoins.FindById<BitmapTextNode>("discountTextCoins");
            _discountCoins = _wasCoins.FindById<BitmapTextNode>("discountCoins");
            _discountTextWas = _wasCoins.FindById<BitmapTextNode>("discountTextWas");
            _simpleCoinsTxt = _wasCoins.FindById<BitmapTextNode>("simpleCoinsTxt");
            _txtTimer = _timer.FindById<BitmapTextNode>("txtTimer");
            _extraBenefitsBox = _extraBenefitsBoxContainer.FindById<ContainerNode>("ExtraBenefitsBox");
            _saleBadgecoupon = _saleBadge.FindAllById<BitmapTextNode>("coupon");
            _saleBadgeapplied = _saleBadge.FindAllById<BitmapTextNode>("applied");


            base.InitializeComponents();
        }

    }
}
