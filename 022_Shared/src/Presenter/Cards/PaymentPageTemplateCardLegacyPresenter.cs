/*
 * Drives one payment-page card in its legacy layout. SetData fills the title, subtitle, discount
 * and coupon badges from the first Main benefit and hands the Key, Additional and BuyButton
 * benefits to a benefits panel. For an active booster it also starts a timer that rewrites the
 * subtitle with the remaining time. Tapping the expand arrow switches between collapsed and
 * expanded benefit layouts, while the info and back buttons toggle a booster description. When the
 * view model raises StartPromocodeAnimation, the coupon is revealed and two one-shot view-event
 * filters run a count-up and restore the struck-through old amount; Reset returns every view state
 * and flag to its default so the card can be filled again.
 */
using System;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using PaymentPageTemplate.View;
using PaymentPageTemplate.ViewModel;
using SYDENOR.Common;
using SYDENOR.Common.Model;
using SYDENOR.Common.Utils;
using BRITEVEX.Boosters.API.Model.Boosters;
using SM.Localization.API.PluralText;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.Shared.Utils;
using Evtero;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Events;
using Evtero.Events.Filters;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using XLog;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardLegacyPresenter : PresenterBase<IPaymentPageTemplateCardView>,
                                                          IPaymentPageTemplateCardPresenter,
                                                          IPaymentPageTemplateBenefitsView,
                                                          IUiTimerUpdaterView
    {
        #region localize keys

        /// <summary>
        /// Key template given to the plural resolver for day counts in the booster timer text.
        /// </summary>
        private const string PluralDayTemplate = "plural_day_{0}";

        #endregion


        /// <summary>
        /// Interval handed to the timer factory for each expiration tick.
        /// </summary>
        private const int ExpirationTimerUpdateInterval = 1000;

        private readonly PaymentPageTemplateCardViewModel          _cardViewModel;
        private readonly IPaymentPageTemplateBenefitsPanelViewFactory _benefitsPanelFactory;
        private readonly UiTimerUpdater.Factory                           _uiTimerUpdaterFactory;
        private readonly IPluralTextResolver                             _pluralDayTextResolver;

        private IPaymentPageTemplateBenefitsPanelView _benefitsPanelView;
        private bool                                    _needShowCouponAnimation;

        private PaymentPageTemplateCardModel _cardModel;
        private string                       _subtitleDefaultText;
        /// <summary>
        /// Called on every frame of the promo count-up. It starts as a no-op and Reset sets the
        /// no-op back, so an animator still running after Reset stops writing to the title.
        /// </summary>
        private Action<float, double>        _amountCountingAnimation = (step, amount) => { };
        private UiTimerUpdater              _expirationTimerUpdater;

        /// <summary>
        /// Both filters are non-null only between StartPromocodeAnimation and their view event or
        /// Reset; null means there is nothing to remove.
        /// </summary>
        private EventFilterByEventName _couponAppliedFilter;
        private EventFilterByEventName _couponShowFilter;
        private bool                   _isInfoVisible;

        /// <summary>
        /// Records that a booster card turned the info button on, so collapsing can restore it
        /// after expanding hid it; _isExpanded tells the arrow tap which layout to switch to.
        /// </summary>
        private bool _isInfoButtonVisible;
        private bool _isExpanded;

        public PaymentPageTemplateCardLegacyPresenter(PaymentPageTemplateCardViewModel cardViewModel, PresenterParameters parameters,
                                                        IPaymentPageTemplateBenefitsPanelViewFactory benefitsPanelFactory,
                                                        UiTimerUpdater.Factory uiTimerUpdaterFactory, IPluralTextResolver textResolver) : base(parameters)
        {
            _cardViewModel         = cardViewModel;
            _benefitsPanelFactory  = benefitsPanelFactory;
            _uiTimerUpdaterFactory = uiTimerUpdaterFactory;
            // Resolver bound to the view's art container with the day template; UpdateTime uses it
            // for day counts.
            _pluralDayTextResolver = textResolver.InitFromArt(ViewContainer, PluralDayTemplate);

            InitInfoButton();

            // Only taps toggle the layout; while the card is expanded, every event reaching the
            // arrow through EventOccured is marked ignored.
            View.BtnexpandArrow.TouchEvent += (w, e) => e.FilterEvent<TapEvent>(OnBenefitsAreaClicked);
            View.BtnexpandArrow.EventOccured += (w, e) => IgnoreIfBenefitsExpanded(e);

            InitBenefitPanel();
            // This subscription is removed again in OnViewDispose.
            _cardViewModel.StartPromocodeAnimation += StartPromocodeAnimation;
        }

        private void InitBenefitPanel()
        {
            // The panel is given this presenter as its benefits view, and its Scrolling event is
            // forwarded to the view model.
            _benefitsPanelView = _benefitsPanelFactory.Get(View.ExtraBenefitsContainer, this, _cardViewModel.PaymentPageFaceliftKind);
            _benefitsPanelView.Scrolling += () => _cardViewModel.BenefitsScrolling();
        }

        protected override void OnViewDispose()
        {
            base.OnViewDispose();
            // Stopping the timer also unsubscribes OnBoosterExpired, so no tick writes to a
            // disposed view.
            StopExpirationTimer();
            _benefitsPanelView?.Dispose();
            _cardViewModel.StartPromocodeAnimation -= StartPromocodeAnimation;
        }

        public void Reset()
        {
            // Stopped first so that, with the timer field null, TrySetSubtitle writes the default
            // subtitle on the next SetData.
            StopExpirationTimer();

            View.MgapContainer_Default();
            View.TxtContainer_Middle();
            View.Body_KeyBenefitsOnly();
            View.PpOptionContainer_Static();
            View.ContainerBadges_Static();
            View.Btn_expandArrow_Up();
            View.HideSlotoBucksIndication();

            _isInfoVisible          = false;
            View.Extra.Hidden       = true;
            View.InfoBtn.Hidden     = true;
            View.Special.Hidden     = true;
            View.Coupon.Hidden      = true;

            // Drops coupon filters left by an unfinished promo animation so they cannot fire for
            // the next card.
            RemoveCouponShowEventFilter();
            RemoveCouponAppliedEventFilter();

            _isExpanded             = false;
            _isInfoButtonVisible    = false;
            // Restoring the no-op silences any count-up still driven by an earlier animator.
            _amountCountingAnimation = (step, amount) => { };
        }

        public void SetData(PaymentPageTemplateCardModel card, bool needShowCouponAnimation, IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder)
        {
            _cardModel               = card;
            _needShowCouponAnimation = needShowCouponAnimation;
            // Expects at least one Main benefit; only the first one sets title, info and timer.
            var  mainItemBenefitData = card.GetBenefitsByItemType(PaymentPageTemplateBenefitType.Main)[0];

            // Runs before the timer starts. After Reset the timer is null at this point, so the
            // default subtitle is shown first and the timer then overwrites it.
            SetIconAndInfoByMainBundle(mainItemBenefitData);

            if (mainItemBenefitData.IsBooster)
            {
                SetBoosterExpirationTimer(mainItemBenefitData, activeBoostersHolder);
            }

            // BuyButton benefits go to the same panel; the view type is passed as Undefined here.
            _benefitsPanelView.SetBenefits(
                                             card.GetBenefitsByItemType(PaymentPageTemplateBenefitType.Key),
                                             card.GetBenefitsByItemType(PaymentPageTemplateBenefitType.Additional),
                                             card.GetBenefitsByItemType(PaymentPageTemplateBenefitType.BuyButton),
                                             PaymentPageTemplateBenefitViewType.Undefined);
        }

        private void SetBoosterExpirationTimer(PaymentPageTemplateBenefitModel mainBenefit, IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder)
        {
            var bosterModel = activeBoostersHolder.GetActiveBoosterById(mainBenefit.SkuId);
            // No timer starts when the booster is not active or has no time left, so the default
            // subtitle stays.
            if (bosterModel != null)
            {
                if (bosterModel.GetRemainingTime.TotalSeconds > 0)
                {
                    UpdateExpirationTimer(bosterModel);
                }
            }
        }

        private void UpdateExpirationTimer(IUiTimerUpdaterDataProvider expirationTimerDataProvider)
        {
            // A new updater is created on each start; Reset, OnBoosterExpired and OnViewDispose
            // stop it through StopExpirationTimer.
            _expirationTimerUpdater = _uiTimerUpdaterFactory(ExpirationTimerUpdateInterval, View.FramePulse);

            _expirationTimerUpdater
                                        .WithView(this)
                                        .WithModel(expirationTimerDataProvider)
                                        .Start();

            // When the count reaches zero, OnBoosterExpired puts back the default subtitle.
            _expirationTimerUpdater.OnZeroReached += OnBoosterExpired;
        }

        private void SetIconAndInfoByMainBundle(PaymentPageTemplateBenefitModel mainItemBenefitData)
        {
            // Only these five SKUs set title and info; any other SKU leaves the title, subtitle
            // and badges in their Reset state.
            switch (mainItemBenefitData.SkuId)
            {
                case SkuId.Coins:
                    SetCoinsInfo(mainItemBenefitData.GetBenefitData<PaymentPageTemplateBenefitDataCoinsModel>());
                    break;

                case SkuId.Gems:
                    SetGemsInfo(mainItemBenefitData.GetBenefitData<PaymentPageTemplateBenefitDataSecondCurrencyModel>());
                    break;

                case SkuId.LevelBoom:
                    SetLevelBlastInfo(mainItemBenefitData.GetBenefitData<PaymentPageTemplateBenefitDataLevelBoomBoosterModel>());
                    break;

                case SkuId.MegaBonanza:
                    SetWhiteWedgeInfo(mainItemBenefitData.GetBenefitData<PaymentPageTemplateBenefitDataMegaBonanzaBoosterModel>());
                    break;

                case SkuId.StarDice:
                    SetDiceBoosterInfo();
                    break;
            }
        }

        private void SetCoinsInfo(PaymentPageTemplateBenefitDataAmountBase benefitData)
        {
            // While the coupon animation is still to play, the title starts at the pre-promo
            // WasAmount, which StartValueUpdateAnim later counts up to Amount; otherwise the final
            // Amount is shown directly.
            var amount = _needShowCouponAnimation && benefitData.HasPromoCode
                             ? benefitData.WasAmount
                             : benefitData.Amount;

            SetTitleAndSubtitle(SkuId.Coins, amount.ToCommaSeparatedString());
            SetAmountInfo(benefitData);
        }

        private void SetGemsInfo(PaymentPageTemplateBenefitDataAmountBase benefitData)
        {
            // Same choice as for coins, so the gem count-up also starts from the old amount.
            var amount = _needShowCouponAnimation && benefitData.HasPromoCode
                             ? benefitData.WasAmount
                             : benefitData.Amount;

            SetTitleAndSubtitle(SkuId.Gems, amount.ToCommaSeparatedString());
            SetAmountInfo(benefitData);
        }

        private void SetAmountInfo(PaymentPageTemplateBenefitDataAmountBase benefitData)
        {
            // Discount and promo code are checked independently, so either badge, both or neither
            // may appear.
            if (benefitData.HasDiscount)
            {
                SetDiscount(benefitData);
            }

            if (benefitData.HasPromoCode)
            {
                SetPromoCode(benefitData);
            }
        }

        private void SetLevelBlastInfo(PaymentPageTemplateBenefitDataLevelBoomBoosterModel data)
        {
            // Booster cards show the info button; the flag lets ShrinkBenefits bring it back after
            // expanding hides it.
            View.InfoBtn.Hidden     = false;
            _isInfoButtonVisible = true;
            View.DescriptionTxt_LevelBoomTxt();
            // The view's format string receives the max multiplier, the level last digit and the
            // min multiplier as arguments 0, 1 and 2.
            View.BoosterInfo.TextBlockRenderer.Text = string.Format(View.LevelBoomBoosterInfoText(), data.MaxMultiplier, data.LevelLastDigitForMaxMultiplier, data.MinMultiplier);
            SetTitleAndSubtitle(SkuId.LevelBoom);
        }

        private void SetDiceBoosterInfo()
        {
            View.InfoBtn.Hidden     = false;
            _isInfoButtonVisible = true;
            View.DescriptionTxt_StarDiceTxt();
            View.BoosterInfo.TextBlockRenderer.Text = View.StarDiceBoosterInfoText();
            SetTitleAndSubtitle(SkuId.StarDice);
        }

        private void SetWhiteWedgeInfo(PaymentPageTemplateBenefitDataMegaBonanzaBoosterModel data)
        {
            View.InfoBtn.Hidden     = false;
            _isInfoButtonVisible = true;
            View.DescriptionTxt_MegaBananzaTxt();
            View.BoosterInfo.TextBlockRenderer.Text = string.Format(View.MegaBonanzaBoosterInfoText(), data.Multiplier);
            SetTitleAndSubtitle(SkuId.MegaBonanza);
        }

        private void SetTitleAndSubtitle(SkuId skuId, string value = "")
        {
            View.SetTitleLine0Text(skuId, value);
            TrySetSubtitle(skuId);
        }

        private void TrySetSubtitle(SkuId skuId)
        {
            // The chosen text is stored as the default that OnBoosterExpired restores; SKUs not
            // listed give an empty subtitle.
            var subtitleText = string.Empty;

            switch (skuId)
            {
                case SkuId.Coins:
                    subtitleText = View.SubTitleCoinsText();
                    break;

                case SkuId.MegaBonanza:
                case SkuId.LevelBoom:
                case SkuId.StarDice:
                    subtitleText = View.SubTitleBoosterText();
                    break;

                case SkuId.Gems:
                    subtitleText = View.SubTitleGemsText();
                    break;
            }

            _subtitleDefaultText = subtitleText;
            // While a timer runs it owns the subtitle line, so the default is only stored, not
            // shown.
            if (_expirationTimerUpdater == null)
            {
                View.SetTitleLine1Text(_subtitleDefaultText);
            }
        }

        private void InitInfoButton()
        {
            // Info and back share one toggle, so either button opens or closes the description
            // depending on _isInfoVisible.
            View.InfoBtn.Clicked += ToggleInfoState;
            View.BtnBack.Clicked += ToggleInfoState;
        }

        private void ToggleInfoState()
        {
            if (_isInfoVisible)
            {
                View.PpOptionContainer_PpHide();
            }
            else
            {
                View.PpOptionContainer_PpShow();
            }
            _isInfoVisible = !_isInfoVisible;
        }

        private void OnBenefitsAreaClicked()
        {
            // BenefitsOpened is reported only when expanding, together with the current card
            // model.
            if (_isExpanded)
            {
                ShrinkBenefits();
                return;
            }
            ExpandBenefits();
            _cardViewModel.BenefitsOpened(_cardModel);
        }

        private void ExpandBenefits()
        {
            View.TxtContainer_TopShow();
            View.Body_ExpandBenefits();
            View.ContainerBadges_Hide();
            View.ContainerBadgesSalePrice_Hide();
            View.IconContainer_Hide();
            View.InfoBtn.Hidden = true;
            _isExpanded         = true;
        }

        private void ShrinkBenefits()
        {
            View.TxtContainer_MiddleShow();
            View.Body_ShrinkBenefits();
            View.ContainerBadges_Show();
            View.ContainerBadgesSalePrice_Show();
            View.IconContainer_Show();
            // Shows the info button again only if a booster card turned it on.
            View.InfoBtn.Hidden = !_isInfoButtonVisible;
            _isExpanded         = false;
        }

        private void SetDiscount(PaymentPageTemplateBenefitDataAmountBase benefitData)
        {
            double amount  = benefitData.WasAmount;
            // The discount and promo percentages are added for one badge, e.g. 20 and 10 give
            // "30%".
            double percent = benefitData.DiscountPercentage + benefitData.PromocodePercentage;

            View.Extra.Hidden = false;
            View.SetTitleLine1WasAmountText(amount.ToCommaSeparatedLineThroughStringWithFractional());
            View.ExtraText.TextBlockRenderer.Text = percent.ToCommaSeparatedString() + "%";
        }

        private void SetPromoCode(PaymentPageTemplateBenefitDataAmountBase benefitData)
        {
            double amount = benefitData.WasAmount;

            // When the animation is pending, the coupon is shown by StartPromocodeAnimation and
            // the old amount is written by SetWasAfterAnim instead.
            if (!_needShowCouponAnimation)
            {
                View.Coupon.Hidden = false;
                // The coupon variant depends on whether the discount badge is shown beside it.
                if (benefitData.HasDiscount)
                {
                    View.Coupon_CouponWithExtra();
                }
                else
                {
                    View.Coupon_CouponShimmer();
                }

                View.Text.TextRenderer.Text = benefitData.PromocodePercentage.ToCommaSeparatedString() + "%";
                View.SetTitleLine1WasAmountText(amount.ToCommaSeparatedLineThroughStringWithFractional());
            }
        }

        public ContainerNode KeyBenefitsContainer { get { return View.KeyBenefitsContainer; } }

        public Size GetShowButtonSize { get { return View.BtnexpandArrow.BoundingRect.Size(); } }

        /// <summary>
        /// Picks the buy-button indication layout; unsupported SKUs fall back to the default layout
        /// and log an error.
        /// </summary>
        public void SetBuyButtonBenefitType(SkuId benefitSkuId)
        {
            switch (benefitSkuId)
            {
                case SkuId.CocktailBonus:
                    View.MgapContainer_CoctailBonus();
                    break;
                case SkuId.LuckySpin:
                case SkuId.LuckySpinLegacy:
                    View.MgapContainer_LuckySpin();
                    break;
                default:
                    View.MgapContainer_Default();
                    Log.Error("SetBuyButtonBenefitType unsupported sku for benefit on buy button indication");
                    break;
            }
        }

        public void StartPromocodeAnimation()
        {
            // Reads the first option's first main benefit rather than the card's Main list, and
            // needs SetData to have set _cardModel first. Cards with no promo code are left
            // unchanged.
            var coinsData = _cardModel.Options[0].MainBenefits[0].GetBenefitData<PaymentPageTemplateBenefitDataAmountBase>();
            if(coinsData == null || !coinsData.HasPromoCode)
            {
                return;
            }

            View.Text.TextRenderer.Text = coinsData.PromocodePercentage.ToCommaSeparatedString() + "%";
            View.Coupon.Hidden = false;

            if (coinsData.HasDiscount)
            {
                View.Coupon_CouponWithExtraApplied();
            }
            else
            {
                View.Coupon_CouponApplied();
            }

            // Each filter calls its handler when the named view event arrives; the handlers remove
            // their own filter, so each runs only once.
            _couponShowFilter = new EventFilterByEventName("coupon_show", StartValueUpdateAnim);
            _couponAppliedFilter = new EventFilterByEventName("coupon_applied", SetWasAfterAnim);

            View.Coupon.EventFilters.Add(_couponShowFilter);
            View.TxtContainer.EventFilters.Add(_couponAppliedFilter);

            View.IconContainer_CouponApplied();

            // Without a discount the text container plays its own animated move.
            if(!coinsData.HasDiscount)
            {
                View.TxtContainer_MiddleAnim();
            }            
        }

        private void StartValueUpdateAnim()
        {
            // Removed first so a repeated show event cannot start a second count-up.
            RemoveCouponShowEventFilter();

            var coinsData = _cardModel.Options[0].MainBenefits[0].GetBenefitData<PaymentPageTemplateBenefitDataAmountBase>();
            if (coinsData == null)
            {
                return;
            }

            var anim      = new Animator(View.FramePulse);
            _amountCountingAnimation = CountingAnimation;
            // Starting fraction of the final amount, e.g. WasAmount 1000 and Amount 1500 give
            // about 0.667. The interpolation runs from this fraction to 1, so the title counts
            // from 1000 up to 1500.
            var scale     = (float)coinsData.WasAmount / coinsData.Amount;
            // The frames call through the field rather than CountingAnimation directly, so Reset
            // can cut them off.
            anim.LinearInterpolation(PaymentPageFaceliftSettings.PromoCodeAnimationDurationMs, scale, 1f, f => _amountCountingAnimation(f, coinsData.Amount));
        }

        private void CountingAnimation(float changeStep, double endAmount)
        {
            // The current fraction times the final amount gives the amount shown on this frame.
            double value = changeStep * endAmount;
            View.SetTitleLine0CountingText(value.ToCommaSeparatedString());
        }

        private void SetWasAfterAnim()
        {
            // One-shot, like the show filter, so the old amount is written once per animation.
            RemoveCouponAppliedEventFilter();

            var coinsData = _cardModel.Options[0].MainBenefits[0].GetBenefitData<PaymentPageTemplateBenefitDataAmountBase>();
            if (coinsData == null)
            {
                return;
            }

            double wasValue  = coinsData.WasAmount;
            View.SetTitleLine1WasAmountText(wasValue.ToCommaSeparatedLineThroughStringWithFractional());
        }

        private void RemoveCouponShowEventFilter()
        {
            if (_couponShowFilter != null)
            {
                View.Coupon.EventFilters.Remove(_couponShowFilter);
                _couponShowFilter = null;
            }
        }

        private void RemoveCouponAppliedEventFilter()
        {
            if(_couponAppliedFilter != null)
            {
                View.TxtContainer.EventFilters.Remove(_couponAppliedFilter);
                _couponAppliedFilter = null;
            }
        }

        private void IgnoreIfBenefitsExpanded(Event e)
        {
            if (_isExpanded)
            {
                e.Ignore();
            }
        }

        /// <summary>
        /// Below one day the exact ticks are formatted; from one day on, half a day is added first,
        /// e.g. 2.6 days is formatted as 3.1 days.
        /// </summary>
        public void UpdateTime(TimeSpan newTime)
        {
            var subTitle = TimeFormatter.FormatTimeToEnd(newTime.TotalSeconds < 86400d
                                                             ? newTime.Ticks
                                                             : TimeSpan.FromDays(newTime.TotalDays + 0.5).Ticks,
                                                         _pluralDayTextResolver);
            View.SetTitleLine1BoosterTimerText(subTitle);
        }

        private void OnBoosterExpired()
        {
            // Puts back the subtitle stored by TrySetSubtitle once the timer is gone.
            StopExpirationTimer();
            View.SetTitleLine1Text(_subtitleDefaultText);
        }

        private void StopExpirationTimer()
        {
            // Does nothing when no timer runs, so it can be called repeatedly; nulling the field
            // tells TrySetSubtitle that no timer owns the subtitle.
            if(_expirationTimerUpdater != null)
            {
                _expirationTimerUpdater.Stop();
                _expirationTimerUpdater.OnZeroReached -= OnBoosterExpired;
                _expirationTimerUpdater = null;
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentPageTemplateCardView");
    }
}
