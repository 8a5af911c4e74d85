/*
 * Shows a purchase popup for one personal offer and reports the coins granted as the controller's
 * result. OnStart chooses the cross-out mode and button text from session features and dynamic
 * config, initializes the popup behind an overlay, then shows it with a token linked to both
 * StopToken and _closePopupCts, so ClosePopup can dismiss it. A buy click runs the payment flow,
 * an optional lucky spin and a result popup, then finishes with CompleteBuy and Complete carrying
 * the coin total. _buying marks a purchase in progress so that offer removal or expiry does not
 * close the popup during payment.
 */
using System;
using System.Linq;
using System.Threading;
using DynamicConfig;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.LuckySpin;
using BRITEVEX.Shared.LuckySpin.Controller;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.PersonalOffers.Model;
using BRITEVEX.Shared.PersonalOffers.Service;
using BRITEVEX.Shared.PersonalOffers.View;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Service;

namespace BRITEVEX.Shared.PersonalOffers.Controller
{
    using CrossoutPo = BRITEVEX.Shared.Analytics.EventStreaming.Events.CrossoutPo;
    public partial class BuyPersonalOfferController : ControllerWithResultBase<double> {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("BuyPersonalOfferController");
        private readonly PaymentFlow _paymentFlow;
        private readonly PaymentSystem _paymentSystem;
        private readonly PaymentPopups _paymentPopups;
        private readonly Game _game;
        private readonly GameSession _gameSession;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly PersonalOffersService _personalOffersService;
        private readonly IAdx _adx;
        private readonly TrsService _trsService;
        private readonly TrsUiCustomizer _trsUiCustomizer;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly CommandFactory _commandFactory;

        private BuyPersonalOfferPopup _popup;
        /// <summary>
        /// Set only while OnStart is showing the popup and cleared when Show returns; cancelling it
        /// dismisses the popup through the linked token.
        /// </summary>
        private CancellationTokenSource _closePopupCts;
        /// <summary>
        /// True from the start of a payment until CompleteBuy; while set, RefreshOffer with null
        /// and OnPersonalOfferEnded leave the popup open.
        /// </summary>
        private bool _buying;
        /// <summary>
        /// Must be set before the controller starts, because OnStart and the click handler
        /// dereference it without a null check.
        /// </summary>
        public PersonalOffer PersonalOffer;
        /// <summary>
        /// Records which dynamic area is crossed out, and is attached to the impression action
        /// events.
        /// </summary>
        private CrossoutPo _crossoutPo;
        public ApplicationState PopupLocation;

        public BuyPersonalOfferController(
            PaymentFlow paymentFlow,
            PaymentSystem paymentSystem,
            PaymentPopups paymentPopups,
            Game game,
            GameSession gameSession,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            RenvatraAnalytics analytics,
            PersonalOffersService personalOffersService,
            IAdx adx,
            TrsService trsService,
            TrsUiCustomizer trsUiCustomizer,
            CommandFactory commandFactory,
            IDynamicConfig dynamicConfig) {
            _paymentFlow = paymentFlow;
            _paymentSystem = paymentSystem;
            _paymentPopups = paymentPopups;
            _game = game;
            _gameSession = gameSession;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _analytics = analytics;
            _personalOffersService = personalOffersService;
            _adx = adx;
            _trsService = trsService;
            _trsUiCustomizer = trsUiCustomizer;
            _commandFactory = commandFactory;
            _dynamicConfig = dynamicConfig;
        }

        /// <summary>
        /// A null offer means the offer is gone. If no purchase is running and the popup is
        /// showing, the popup is cancelled and the controller completes with 0. A non-null offer
        /// replaces the current one only when the offer ids match, and the open popup is updated in
        /// place.
        /// </summary>
        public void RefreshOffer(PersonalOffer po) {
            if (po == null && !_buying) {
                // Skips the case where no popup is shown or it was already cancelled, so this path
                // does not complete the controller a second time.
                if (_closePopupCts != null && !_closePopupCts.IsCancellationRequested) {
                    _closePopupCts.Cancel();
                    Complete(0);
                }
            }

            if (PersonalOffer != null && 
                po != null && 
                PersonalOffer.Offer.offerId == po.Offer.offerId)
            {
                PersonalOffer = po;//change offer only if the alive offer is the same one we gotta refresh
                if (_popup != null) {
                    _popup.UpdatePersonalOffer(po);
                }
            }
        }

        protected override void OnInitialize() {
            // The popup is created once here and disposed in OnDispose.
            _popup = _uiFactory.CreateAndInitialize<BuyPersonalOfferPopup>();
        }

        protected override async void OnStart() {
            string buttonText = null;
            if (_gameSession.Features.Contains(GameFeature.MiniGameAfterPersonalOffer)) {
                _popup.EnableLuckySpin();
            }

            var isCrossOutDiscountEnabled = _gameSession.Features.Contains(GameFeature.POCrossOutDiscount);
            var isCrossOutQuantityEnabled = _gameSession.Features.Contains(GameFeature.POCrossOutQuantity);
            var isCustomButtonTextEnabled = _gameSession.Features.Contains(GameFeature.POCustomButtonText);
            buttonText = this.ResolveButtonText(isCustomButtonTextEnabled);
            // Rows are indexed by the discount flag and columns by the quantity flag. Discount
            // alone gives FirstDynamicArea, quantity alone gives SecondDynamicArea, and neither or
            // both give None.
            CrossoutPo[,] crossOut = {
                { CrossoutPo.None, CrossoutPo.SecondDynamicArea },
                { CrossoutPo.FirstDynamicArea, CrossoutPo.None },
            };
            _crossoutPo = crossOut[isCrossOutDiscountEnabled ? 1 : 0, isCrossOutQuantityEnabled ? 1 : 0];
            // The overlay covers the asynchronous popup initialization and is disposed in finally,
            // even if Initialize throws.
            IDisposable overlayToken = _overlayFactory.Show(ViewContext);
            try {
                await _popup.Initialize(PersonalOffer, isCrossOutDiscountEnabled, isCrossOutQuantityEnabled, buttonText);
            } finally {
                if (overlayToken != null) {
                    overlayToken.Dispose();
                }
            }
            _trsUiCustomizer.Customize(_popup, (int)PersonalOffer.GameOffer.srPoints);
            _analytics.LogEvent(() => new PoImpressionSuccessEvent(PersonalOffer.Offer, 
                isCrossOutDiscountEnabled || isCrossOutQuantityEnabled));
            // Handlers are attached only after initialization and are removed in finally, so
            // clicks are handled only while the popup is shown.
            _popup.BuyPersonalOfferClicked += OnBuyPersonalOfferClicked;
            _popup.PersonalOfferEnded += OnPersonalOfferEnded;
            try { 
                _closePopupCts = new CancellationTokenSource();
                // The popup closes when the controller stops or when ClosePopup cancels
                // _closePopupCts, whichever happens first.
                var ct = CancellationTokenSource.CreateLinkedTokenSource(StopToken, _closePopupCts.Token);
                await SwitchContext.To(_game);
                var result = await ViewContext.Show(_popup, ct.Token);
                // Only a completed result is treated as the user dismissing the popup. The
                // purchase state is reset, the controller completes with 0 and a canceled-action
                // event is logged.
                if (result.IsCompleted) {
                    CompleteBuy(0);
                    Complete(0);
                    _analytics.LogEvent(() => new PoImpressionUserCanceledActionEvent(PersonalOffer.Offer, _crossoutPo));
                }
            } finally {
                // Cleared so that later ClosePopup and RefreshOffer calls see no open popup.
                _closePopupCts = null;
                _popup.BuyPersonalOfferClicked -= OnBuyPersonalOfferClicked;
                _popup.PersonalOfferEnded -= OnPersonalOfferEnded;
            }
        }

        /// <summary>
        /// With the feature on, an empty or missing config value falls back to the resource text.
        /// With it off, there is no fallback, so the result can be empty.
        /// </summary>
        private string ResolveButtonText(bool featureEnabled) {
            string buttonText;
            if (featureEnabled) {
                _dynamicConfig.TryGet<string>("personal_offer:button_feature_text", out buttonText);
                if (string.IsNullOrEmpty(buttonText)) {
                    buttonText = AppResources.PersonalOffer_AcceptNow;
                }
            }
            else {
                _dynamicConfig.TryGet<string>("personal_offer:button_text", out buttonText);
            }

            return buttonText;
        }

        protected override void OnStop() {
        }

        protected override void OnDispose() {
            _popup.Dispose();
        }

        /// <summary>
        /// An expired offer goes straight to the failure popup with 0 coins. Otherwise the payment
        /// runs under an overlay. A canceled payment leaves the popup open, and any other status
        /// closes it and shows the matching outcome popup.
        /// </summary>
        private async void OnBuyPersonalOfferClicked() {
            Log.Info(
                LogCategory.Feature | LogCategory.Payments | LogCategory.Event, "Buy personal offer clicked");
            _analytics.LogEvent(() => new PoImpressionUserCompletedActionEvent(PersonalOffer.Offer, _crossoutPo));
            _analytics.LogEvent(() => new PaymentPageUserActionCompletedEvent(
                    PersonalOffer.Offer.imageUrl,
                    "",
                    PersonalOffer.Offer.offerCoinsCost,
                    0,
                    0,
                    PersonalOffer.Offer.offerCoinsAmount,
                    1));
            // Compares against local time, while PersonalOffer.HasExpired compares in UTC.
            if (PersonalOffer.EndTime < DateTime.Now) {
                ClosePopup();
                await _paymentPopups.ShowPurchaseFailedPopup(this);
                Complete(0);
                return;
            }
            // Set before the payment starts, so an offer ending mid-payment does not close the
            // popup or complete the controller.
            _buying = true;
            _personalOffersService.BeginPurchaseOffer();
            PaymentFlowResult processResult;
            using (_overlayFactory.Show(ViewContext))
            {
                // The transaction is created by the lambda inside the flow, using the offer id,
                // product id and cost.
                processResult = await _paymentFlow.Buy(PaymentType.PersonalOffer,
                    PersonalOffer.Offer.mobileProductID, PersonalOffer.Offer.offerCoinsCost, 
                    () => _paymentSystem.CreateTransactionFromOffer(PersonalOffer.Offer.offerId, 
                        PersonalOffer.Offer.mobileProductID, PersonalOffer.Offer.offerCoinsCost));
            }
            Log.Info(
                LogCategory.Feature | LogCategory.Payments, 
                $"Payment flow after buying personal offer with result {processResult.Status}");
            // The popup stays open so the user can try again. The purchase is reported as not
            // bought, and the controller completes with 0 only if the offer expired in the
            // meantime.
            if (processResult.Status == PaymentFlowStatus.Canceled) {
                CompleteBuy(0);
                if (PersonalOffer.EndTime < DateTime.Now) {
                    Complete(0);
                }
                return;                
            }
            // Every status other than Canceled closes the popup before its result popup appears.
            ClosePopup();
            // Stays 0 for every status except Completed, so the finally block reports no purchase
            // in those cases.
            var coinsAmountAfterPurchase = 0.0;
            try {
                switch (processResult.Status) {
                    case PaymentFlowStatus.Completed:
                        // For example, 1000 offer coins plus a spin result of 250 give 1250, which
                        // is both shown and returned.
                        coinsAmountAfterPurchase = PersonalOffer.Offer.offerCoinsAmount;
                        _trsService.UpdateLoyaltyStatus();
                        if (_gameSession.Features.Contains(GameFeature.MiniGameAfterPersonalOffer)) {
                            var spinResult = await _commandFactory.Get<OpenLuckySpinCommand>().Execute(
                                this,
                                false,
                                ApplicationStateHolder.ApplicationState,
                                PersonalOffer.Offer.offerCoinsCost,
                                processResult.Payment.TransactionId,
                                PersonalOffer.Offer.offerId.ToString(), null);
                            coinsAmountAfterPurchase += spinResult.Amount;
                            // Spin points are added to the offer's points, so the success popup
                            // shows the combined value.
                            PersonalOffer.GameOffer.srPoints += spinResult.SrPoints;
                        }
                        await _paymentPopups.ShowSuccessPopup(this, 
                            coinsAmountAfterPurchase, 
                            PersonalOffer.Offer.offerCoinsCost, 
                            (int)PersonalOffer.GameOffer.srPoints);
                        break;
                    case PaymentFlowStatus.Failed:
                        await _paymentPopups.ChooseAndShowPurchaseFailedPopup(
                            this,
                            processResult.Payment);
                        break;
                    case PaymentFlowStatus.RestrictedByServer:
                        await _paymentPopups.ShowPurchaseFailedPopup(this);
                        break;
                    case PaymentFlowStatus.CreateTransactionFailed:
                        await _paymentPopups.ShowPurchaseFailedPopup(this);
                        // The cost is sent with two decimals in invariant culture, so 4.99 is
                        // always sent as "4.99" whatever the device locale.
                        await _adx.SendEvent("invalid_sale",
                            PersonalOffer.Offer.offerCoinsCost.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case PaymentFlowStatus.RestrictedByClient:
                        await _paymentPopups.ShowPaymentsRestrictedPopup(this);
                        break;
                }
            }
            finally {
                // Runs even if a popup await throws. A positive coin total tells the service the
                // purchase succeeded.
                CompleteBuy(coinsAmountAfterPurchase);
                Complete(coinsAmountAfterPurchase);
            }
        }

        /// <summary>
        /// When the offer ends and no purchase is running, the popup closes, the service is told
        /// nothing was bought, and the controller completes with 0.
        /// </summary>
        private void OnPersonalOfferEnded() {
            if (!_buying) {
                ClosePopup();
                _personalOffersService.CompletePurchaseOffer(false);
                Complete(0);
            }
        }

        private void ClosePopup() {
            // Reads the field once, because OnStart's finally may set it to null.
            var closePopupCts = _closePopupCts;
            if (closePopupCts != null) {
                closePopupCts.Cancel();
            }
        }

        /// <summary>
        /// Clears the buying flag and reports the purchase to the service as successful exactly
        /// when coins is greater than zero.
        /// </summary>
        private void CompleteBuy(double coins) {
            _buying = false;
            _personalOffersService.CompletePurchaseOffer(coins > 0);
        }
    }
}
