/*
 * Runs one purchase of a personal offer from popup display through payment and the result popups,
 * and completes with the coins amount bought or 0 otherwise. OnInitialize picks the popup type by
 * feature flag, and OnStart fills it with assets, button text, benefit, raffle, mania point and
 * cards indications, then shows it until it closes or is cancelled. A buy click runs the payment
 * flow and uses CreateTransactionFromOffer to get the transaction id. The _buying flag and
 * _closePopupCts are shared by the click handler, RefreshOffer and the offer-ended event, so an
 * offer that changes or ends mid-purchase does not close the popup while paying.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core;
using DynamicConfig;
using EventBus;
using Linq.Extras;
using Evtero;
using Evtero.Threading;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.EventBusExtensions;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.Payments.API.Contracts.Service;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.PersonalOffers.API.Contracts.Service;
using BRITEVEX.PersonalOffers.API.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Collectibles;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.DrinksOnUs;
using BRITEVEX.Shared.ExtraPicksIndication.Service;
using BRITEVEX.Shared.PersonalOffersCommon.View;
using BRITEVEX.Shared.PersonalOffersFacelift.Model;
using BRITEVEX.Shared.PersonalOffersFacelift.View;
using BRITEVEX.Shared.Raffles.Controller;
using BRITEVEX.Shared.SlotoClub.Command;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.StampCards.Api;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.TextResources;
using BRITEVEX.ExtraBenefitsBox.Api.Events;

namespace BRITEVEX.Shared.PersonalOffersCommon.Controller
{
    using CrossoutPo = BRITEVEX.Shared.PersonalOffers.CrossoutPo;

    /// <summary>
    /// The double result is the coins credited: the offer's CoinsAmount on successful payment, 0 on
    /// every other exit path.
    /// </summary>
    public class BuyPersonalOfferController : ControllerWithResultBase<double>
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("BuyPersonalOfferController");

        private readonly IPaymentFlow _paymentFlow;
        private readonly IPaymentPopups _paymentPopups;
        private readonly Game _game;
        private readonly GameSession _gameSession;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactoryWithText _overlayFactory;
        private readonly BRITEVEX.Analytics.RenvatraAnalytics _analytics;
        private readonly IPersonalOffersService _personalOffersService;
        private readonly ITrsService _trsService;
        private readonly TrsUiCustomizer _trsUiCustomizer;
        private readonly CommandFactory _commandFactory;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly GiftAfterPurchaseCardTypeProvider _cardTypeProvider;
        private readonly IStampCardsIndicationService _stampCardsIndicationService;
        private readonly ICollectiblesService _collectiblesService;
        private readonly IExtraPicksIndicationService _extraPicksIndicationService;
        private readonly IApplicationStateHolder _applicationStateHolder;
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusService _eventBusPublisher;
        
        /// <summary>
        /// Created in OnInitialize, so the code from OnStart onwards assumes it is set; disposed in
        /// OnDispose.
        /// </summary>
        private IBuyPersonalOfferPopup _popup;
        /// <summary>
        /// Non-null only while the popup is shown in OnStart; cancelling it (ClosePopup,
        /// RefreshOffer) closes the popup through the linked token.
        /// </summary>
        private CancellationTokenSource _closePopupCts;
        /// <summary>
        /// Set once in OnStart from the two display flags and sent with the cancel and buy
        /// analytics events.
        /// </summary>
        private CrossoutPo _crossoutPo;
        /// <summary>
        /// True from a buy click until the payment result is handled; it keeps offer removal and
        /// offer-ended events from closing the popup mid-payment.
        /// </summary>
        private bool _buying;

        private readonly BuyActionSource _buyActionSource;
        private IPersonalOfferModel _personalOffer;
        /// <summary>
        /// Loaded in OnStart before the popup is shown; a non-empty array marks the success popup
        /// as a purchase with a card.
        /// </summary>
        private PaymentOptionCard[] _purchaseGiftCards;
        /// <summary>
        /// Set by ShowRafflesIndication and awaited by UpdateSlotoClubManiaPointIndication, so the
        /// raffle call must come first.
        /// </summary>
        private Task<bool> _showRaffleTickets;

        public IPersonalOfferModel CurrentOffer => _personalOffer;

        public BuyPersonalOfferController(BuyPersonalOfferParameters buyPersonalOfferParameters,
            IPaymentFlow paymentFlow,
            IPaymentPopups paymentPopups,
            Game game,
            GameSession gameSession,
            UIFactory uiFactory,
            IOverlayFactoryWithText overlayFactory,
            BRITEVEX.Analytics.RenvatraAnalytics analytics,
            IPersonalOffersService personalOffersService,
            ITrsService trsService,
            TrsUiCustomizer trsUiCustomizer,
            CommandFactory commandFactory,
            IDynamicConfig dynamicConfig,
            ICollectiblesService collectiblesService,
            GiftAfterPurchaseCardTypeProvider cardTypeProvider,
            IStampCardsIndicationService stampCardsIndicationService,
            IExtraPicksIndicationService extraPicksIndicationService,
            IApplicationStateHolder applicationStateHolder,
            IFeatureProvider featureProvider,
            IEventBusService eventBusPublisher)
        {
            _personalOffer = buyPersonalOfferParameters.PersonalOffer;
            _buyActionSource = buyPersonalOfferParameters.BuyActionSource;

            _paymentFlow = paymentFlow;
            _paymentPopups = paymentPopups;
            _game = game;
            _gameSession = gameSession;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _analytics = analytics;
            _personalOffersService = personalOffersService;
            _trsService = trsService;
            _trsUiCustomizer = trsUiCustomizer;
            _commandFactory = commandFactory;
            _dynamicConfig = dynamicConfig;
            _cardTypeProvider = cardTypeProvider;
            _stampCardsIndicationService = stampCardsIndicationService;
            _collectiblesService = collectiblesService;
            _extraPicksIndicationService = extraPicksIndicationService;
            _applicationStateHolder = applicationStateHolder;
            _featureProvider = featureProvider;
            _eventBusPublisher = eventBusPublisher;
        }

        /// <summary>
        /// A null offer means it was withdrawn: if no purchase is running and the popup is open,
        /// the popup is cancelled and the result is 0. An offer with the same OfferId replaces the
        /// stored model and refreshes the popup; any other id is ignored.
        /// </summary>
        public void RefreshOffer(IPersonalOfferModel po)
        {
            if (po == null && !_buying && _closePopupCts != null && !_closePopupCts.IsCancellationRequested)
            {
                _closePopupCts.Cancel();
                Complete(0);
            }

            if (_personalOffer != null && po != null && _personalOffer.OfferId == po.OfferId)
            {
                _personalOffer = po;
                if (_popup != null)
                {
                    _popup.UpdatePersonalOffer(po);
                }
            }
        }

        protected override void OnInitialize()
        {
            // The facelift popup type is used only when the Po4Iap segment feature is on.
            _popup = _featureProvider.IsSegmentIdEnabled(GameFeature.Po4Iap)
                ? _uiFactory.CreateAndInitialize<BuyPersonalOfferFaceliftPopup>()
                : _uiFactory.CreateAndInitialize<BuyPersonalOfferPopup>();
        }

        /// <summary>
        /// Runs only for facelift models; it sends the benefits of the first payment card and the
        /// popup's container to the extra benefits box through the event bus.
        /// </summary>
        private void CustomizeBenefitBox()
        {
            if (!(_personalOffer is PersonalOfferFaceliftModel personalOfferFaceliftModel))
            {
                return;
            }

            _eventBusPublisher.Publish("Payments.Popup", "PaymentPopupOpened", PaymentPageType.Po4Iap);

            var paymentPopupBenefits = personalOfferFaceliftModel.PaymentPageTemplateModel.FirstPaymentCard.Benefits;

            var setBoxEventData = new SetExtraBenefitsBoxEventData
            {
                Container = _popup.ExtraBenefitsContainer,
                Benefits = paymentPopupBenefits,
                PaymentPageType = PaymentPageType.Po4Iap
            };

            //Extra benefits configure
            _eventBusPublisher.Publish("ExtraBenefitsBox",
                "ExtraBenefitsBox.SetExtraBenefitsOnView",
                setBoxEventData);
        }

        /// <summary>
        /// async void, so exceptions are not seen by the caller; StopToken is checked after the
        /// awaited loads so a stopped controller completes with 0 and never shows the popup.
        /// </summary>
        protected override async void OnStart()
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(
                    BuyActionEvents.UserBuyActionEvent(_buyActionSource, _applicationStateHolder.ApplicationState))
                .ApplyFunnel("transaction")
                .Build());

            if (_featureProvider.IsSegmentIdEnabled(GameFeature.LuckySpin))
            {
                _popup.EnableLuckySpin();
            }

            // Must run before UpdateSlotoClubManiaPointIndication, which awaits the task this
            // sets; a null task would throw there.
            ShowRafflesIndication(_personalOffer.Cost);
            UpdateSlotoClubManiaPointIndication();

            var isDynamicAreaEnabled = _featureProvider.IsSegmentIdEnabled(GameFeature.PersonalOfferDaOn);
            var basicCoinsAmountIsNotEmpty = _featureProvider.IsSegmentIdEnabled(GameFeature.PersonalOfferBasicCoinsAmountDataOn) &&
                                             _personalOffer.Offer.basicCoinsAmount > 0;

            var buttonText = ResolveButtonText(_featureProvider.IsSegmentIdEnabled(GameFeature.Po4Cta));

            // Row is chosen by the dynamic area flag, column by the basic coins flag. Example:
            // dynamic area on, coins amount 0 gives [1,0] = SecondDynamicArea; both off gives
            // None.
            _crossoutPo = new[,]
            {
                {CrossoutPo.None, CrossoutPo.FirstDynamicArea},
                {CrossoutPo.SecondDynamicArea, CrossoutPo.Both}
            }[isDynamicAreaEnabled ? 1 : 0, basicCoinsAmountIsNotEmpty ? 1 : 0];

            // The overlay covers the asset download and popup initialization; the stream must be
            // attached to the offer before Initialize reads it.
            using (_overlayFactory.Show(ViewContext))
            {
                var stream = await _personalOffersService.GetOfferAssets(_personalOffer.AssetId);

                _personalOffer.Offer.imageStream = stream;
                CustomizeBenefitBox();
                await _popup.Initialize(_personalOffer, isDynamicAreaEnabled, basicCoinsAmountIsNotEmpty, buttonText);
            }

            _purchaseGiftCards = await _cardTypeProvider.LoadCardOptions(GiftAfterPurchasePaymentId.PersonalOffer, _personalOffer.OfferId);
            
            if (StopToken.IsCancellationRequested)
            {
                Complete(0);
                return;
            }

            ShowSlotoCardsBannerIfAvailable();
            _trsUiCustomizer.Customize(_popup, _personalOffer.SrPoints);
            _analytics.LogEvent(_analytics.CreateEventBuilder(BRITEVEX.Shared.Analytics.Events.PoEvents.PoImpressionSuccessEvent(_personalOffer.Offer, isDynamicAreaEnabled || basicCoinsAmountIsNotEmpty)).ApplyFunnel("transaction").Build());

            // Handlers are attached before the popup is shown and always detached in finally, so a
            // reused popup carries no stale handlers.
            _popup.BuyPersonalOfferClicked += OnBuyPersonalOfferClicked;
            _popup.PersonalOfferEnded += OnPersonalOfferEnded;
            try
            {
                _closePopupCts = new CancellationTokenSource();
                // Either the controller stopping or ClosePopup cancels the show.
                var cts = CancellationTokenSource.CreateLinkedTokenSource(StopToken, _closePopupCts.Token);
                await SwitchContext.To(_game.GameThreadEnvironment);
                var result = await ViewContext.Show(_popup as PopupV3<Evtero.Unit>, cts.Token);

                // A completed show means the user closed the popup without buying; this completes
                // with 0 and logs a cancel event.
                if (result.IsCompleted)
                {
                    CompleteBuy();
                    Complete(0);
                    _analytics.LogEvent(_analytics.CreateEventBuilder(BRITEVEX.Shared.Analytics.Events.PoEvents.PoImpressionUserCanceledActionEvent(_personalOffer.Offer, _crossoutPo)).ApplyFunnel("transaction").Build());
                }
            }
            finally
            {
                _closePopupCts = null;
                _popup.BuyPersonalOfferClicked -= OnBuyPersonalOfferClicked;
                _popup.PersonalOfferEnded -= OnPersonalOfferEnded;
            }
        }

        /// <summary>
        /// Mania points are shown only when the club model has data and the raffle command reported
        /// no ticket indication; IsControllerAlive is rechecked after each await because the
        /// controller may have stopped meanwhile.
        /// </summary>
        private async void UpdateSlotoClubManiaPointIndication()
        {
            var slotoClubModel = _gameSession.SlotoClubModelRepository;

            var showManiaPointsIndication = !slotoClubModel.IsEmpty && !await _showRaffleTickets;
            if (showManiaPointsIndication)
            {
                if (!IsControllerAlive)
                {
                    return;
                }

                _popup.ShowManiaPointIndication();

                var offerCost = _personalOffer.Cost;

                // Exchange rate data is updated before the points are computed from the offer
                // cost.
                await _commandFactory.Get<UpdateSlotoClubExchangeRateDataCommand>().Execute(offerCost);

                if (!IsControllerAlive)
                {
                    return;
                }

                var maniaPoint = slotoClubModel.GetManiaPointByPaymentValue(offerCost);
                _popup.ShowManiaPointValue(maniaPoint);
            }
            else
            {
                _popup.HideManiaPointIndication();
            }
        }

        /// <summary>
        /// Without the RaffleTicketOffer feature the task is already false, so mania points may
        /// still show.
        /// </summary>
        private void ShowRafflesIndication(double prices)
        {
            _showRaffleTickets = _featureProvider.IsSegmentIdEnabled(GameFeature.RaffleTicketOffer)
                ? _commandFactory
                    .Get<ShowRaffleTicketsIndicationCommand>()
                    .Execute(StopToken, new[] {prices}, _popup)
                : Task.FromResult(false);
        }

        /// <summary>
        /// Pairs with the opened event published in CustomizeBenefitBox, though it is sent for
        /// every offer type.
        /// </summary>
        protected override void OnStop()
        {
            _eventBusPublisher.Publish("Payments.Popup", "PaymentPopupClosed", PaymentPageType.Po4Iap);
        }

        protected override void OnDispose()
        {
            _popup.Dispose();
        }

        /// <summary>
        /// Only the first payment option's bundle is searched for an item with skuId 43; each
        /// missing piece logs why and shows no banner. The banner is shown only if the controller
        /// is still alive and the service returned data.
        /// </summary>
        private async void ShowSlotoCardsBannerIfAvailable()
        {
            if (!_collectiblesService.IsFeatureOn)
            {
                return;
            }

            if (_personalOffer.PaymentPage == null || _personalOffer.PaymentPage.options.IsNullOrEmpty())
            {
                Log.Info("SlotoCardsBanner not shown, because personalOffer.PaymentPage == null || personalOffer.PaymentPage.options.IsNullOrEmpty()");
                return;
            }

            var bundle = _personalOffer.PaymentPage.options[0].bundle;
            if (bundle?.bundleItems == null)
            {
                Log.Info("SlotoCardsBanner not shown, because bundle == null || bundle.bundleItem == null");
                return;
            }


            var slotoCardsBundleItem = bundle.bundleItems.Find(e => e.skuId == 43);
            if (slotoCardsBundleItem == null)
            {
                Log.Info("SlotoCardsBanner not shown, because slotoCardsBundleItem == null");
                return;
            }

            var packageId = slotoCardsBundleItem.skuData.packageId;

            var model = await _collectiblesService.GetPersonalOfferV2Banner(packageId);

            if (IsControllerAlive && !model.IsEmpty)
            {
                _popup.ShowSlotoCards(model.Data.First());
            }
        }

        /// <summary>
        /// With the feature on, an empty or missing config value falls back to the accept-now
        /// resource text; with it off, whatever TryGet leaves in buttonText is returned, with no
        /// fallback.
        /// </summary>
        private string ResolveButtonText(bool featureEnabled)
        {
            string buttonText;

            if (featureEnabled)
            {
                _dynamicConfig.TryGet("personal_offer:button_feature_text", out buttonText);
                if (string.IsNullOrEmpty(buttonText))
                {
                    buttonText = AppResources.PersonalOffer_AcceptNow;
                }
            }
            else
            {
                _dynamicConfig.TryGet("personal_offer:button_text", out buttonText);
            }

            return buttonText;
        }

        /// <summary>
        /// async void event handler. An offer expired at click time closes the popup, shows a
        /// failure popup and completes with 0 without paying.
        /// </summary>
        private async void OnBuyPersonalOfferClicked()
        {
            Log.Info(LogCategory.Feature | LogCategory.Event | LogCategory.Payments, "Buy personal offer clicked");

            _analytics.LogEvent(_analytics.CreateEventBuilder(BRITEVEX.Shared.Analytics.Events.PoEvents.PoImpressionUserCompletedActionEvent(_personalOffer.Offer, _crossoutPo)).ApplyFunnel("transaction").Build());
            _analytics.LogEvent(_analytics.CreateEventBuilder(PaymentTrackingEvents.PaymentPageUserActionCompletedEvent(_personalOffer.Offer.imageUrl, string.Empty, _personalOffer.Cost.ToString(), "0", "0", _personalOffer.CoinsAmount.ToString(), 1)).ApplyFunnel("transaction").Build());

            if (_personalOffer.HasExpired)
            {
                ClosePopup();

                await _paymentPopups.ShowPurchaseFailedPopup(this, string.Empty);
                Complete(0);
                return;
            }

            // From here RefreshOffer(null) and OnPersonalOfferEnded no longer close the popup.
            _buying = true;

            PaymentFlowResult result;

            using (_overlayFactory.WithText(AppResources.YourPurchaseIsInProcess).Show(ViewContext))
            {
                // The payment flow calls this lazily to get the transaction id for the current
                // offer.
                Func<Task<CreateTransactionResult>> provideTransactionIdFunc = () => CreateTransactionFromOffer(_personalOffer);
                
                result = await _paymentFlow.Buy(
                    PaymentType.CreditCard,
                    _personalOffer.MobileProductID,
                    _personalOffer.Cost,
                    provideTransactionIdFunc,
                    StopToken);
            }

            Log.Info(LogCategory.Feature | LogCategory.Payments, $"Payment flow after buying personal offer with result {result.Status}");

            // Cancelled payment keeps the popup open for another try, unless the offer expired
            // meanwhile, which completes with 0.
            if (result.Status == PaymentFlowStatus.Cancelled)
            {
                CompleteBuy();

                if (_personalOffer.HasExpired)
                {
                    Complete(0);
                }

                return;
            }

            // Every other status closes the popup before its result popup is shown.
            ClosePopup();
            
            double amount = 0;

            // finally runs for every status, including ones not listed, which fall through with
            // amount 0; only Success sets the coins amount.
            try
            {
                switch (result.Status)
                {
                    case PaymentFlowStatus.GeoIpRestricted:

                        await _paymentPopups.ShowPaymentsRestrictedPopup(this);
                        return;

                    case PaymentFlowStatus.Error:

                        await _paymentPopups.ShowPurchaseFailedPopup(this, string.Empty);
                        return;

                    case PaymentFlowStatus.Suspicious:

                        await _paymentPopups.ShowPurchaseFailedPopup(this, string.Empty);
                        return;

                    case PaymentFlowStatus.Success:

                        amount = _personalOffer.CoinsAmount;

                        await HandleOfferBoughtSuccess();

                        return;

                    case PaymentFlowStatus.Declined:

                        await _paymentPopups.ChooseAndShowPurchaseFailedPopup(this, result.Payment);
                        return;
                }
            }
            finally
            {
                CompleteBuy();
                Complete(amount);
            }
        }

        /// <summary>
        /// The view context stays locked while the stamp card check and success popups run;
        /// drinks-on-us offers use a variant that also opens the drinks flow inside the same locked
        /// context.
        /// </summary>
        private async Task HandleOfferBoughtSuccess()
        {
            var amount = _personalOffer.CoinsAmount;
            _trsService.UpdateLoyaltyStatus();
            using (var lockedContext = await ViewContext.Lock())
            {
                var purchaseWithStampCard = await StampCardIndicationCheck();

                if (!IsControllerAlive)
                {
                    return;
                }

                if (_personalOffer.IsCocktailBonus)
                {
                    await ShowSuccessPopupWithDrinkOnUs(amount, lockedContext, purchaseWithStampCard);
                }
                else
                {
                    await ShowSuccessPopup(amount, purchaseWithStampCard);
                }
            }
        }

        /// <summary>
        /// Extra picks are fetched before the popup; the alive check skips the popup if the
        /// controller stopped while waiting.
        /// </summary>
        private async Task ShowSuccessPopup(double amount, bool purchaseWithStampCard)
        {
            var purchaseWithCard = _purchaseGiftCards.Length > 0;
            var extraPicks = await GetExtraPicks();

            if (IsControllerAlive)
            {
                await _paymentPopups.ShowSuccessPopup(
                    this,
                    amount,
                    _personalOffer.Cost,
                    _personalOffer.SrPoints,
                    default,default,
                    null,
                    purchaseWithCard,
                    purchaseWithStampCard,
                    extraPicks);
            }
        }
        
        private async Task ShowSuccessPopupWithDrinkOnUs(double amount, IViewContext lockedContext, bool purchaseWithStampCard)
        {
            await _paymentPopups.ShowSuccessPopupWithDrinkOnUs(
                this,
                amount,
                _personalOffer.Cost,
                _personalOffer.SrPoints,
                default,
                lockedContext,
                purchaseWithStampCard);

            if (IsControllerAlive)
            {
                await _commandFactory.Get<OpenDrinksOnUsCommand>().Execute(this, lockedContext);
            }
        }

        /// <summary>
        /// The expiration time is refreshed only with the StampCardsAsBenefitEnabled feature; the
        /// indication flag is returned either way.
        /// </summary>
        private async Task<bool> StampCardIndicationCheck()
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.StampCardsAsBenefitEnabled))
            {
                await _stampCardsIndicationService.UpdateExpirationTime();
            }
            return _stampCardsIndicationService.IsIndicationEnabled;
        }

        /// <summary>
        /// Reads the reward stored under key 0; a missing key leaves extraPicks at its default 0.
        /// </summary>
        private async Task<long> GetExtraPicks()
        {
            var paymentRewardsResult = await _extraPicksIndicationService.GetPaymentRewards(1, new[] {0});
            paymentRewardsResult.ExtraPicksRewards.TryGetValue(0, out var extraPicks);
            return extraPicks;
        }

        /// <summary>
        /// Ignored during a purchase; the buy handler decides the outcome then.
        /// </summary>
        private void OnPersonalOfferEnded()
        {
            if (!_buying)
            {
                ClosePopup();
                Complete(0);
            }
        }

        /// <summary>
        /// Does nothing when no popup is shown, since the source is null then.
        /// </summary>
        private void ClosePopup()
        {
            _closePopupCts?.Cancel();
        }

        private void CompleteBuy()
        {
            _buying = false;
        }

        /// <summary>
        /// transactionId stays 0 if Purchase throws an AppException, which is logged and not
        /// rethrown. A positive id returns a result with string ids and logs a response event; any
        /// other value returns an Error such as "ErrorCode = 0". Cost is logged with F2 invariant
        /// formatting, e.g. 4.5 becomes "4.50".
        /// </summary>
        public async Task<CreateTransactionResult> CreateTransactionFromOffer(IPersonalOfferModel offer)
        {
            var offerAttributeId = offer.AttributeId;
            var offerId = offer.OfferId;
            long transactionId = 0;
            var cost = offer.Cost;
            try
            {
                transactionId = await _personalOffersService.Purchase(offerAttributeId);
            }
            catch (AppException e)
            {
                Log.Error(LogCategory.Payments | LogCategory.Api, "Failed to create transaction for offer", e);
            }

            if (transactionId > 0)
            {
                _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.CreateTransactionResponseEvent("PersonalOffer", transactionId.ToString(), cost.ToString("F2", CultureInfo.InvariantCulture), transactionId.ToString(), string.Empty, offerId.ToStringFast()));

                return new CreateTransactionResult
                {
                    TransactionId = transactionId.ToString(),
                    OfferId = offerId.ToString()
                };
            }

            var reason = $"ErrorCode = {transactionId}";
            var productName = offerAttributeId.ToString();
            
            Log.Warn(LogCategory.Payments | LogCategory.Api, $"Payment/PersonalOffer/CREATE_TRANSACTION_FAILED: ProductName = {productName}, Reason = {reason}");
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.CreateTransactionFailedEvent("PersonalOffer", productName, cost.ToString("F2", CultureInfo.InvariantCulture), reason, string.Empty, offerId.ToString()));

            return new CreateTransactionResult
            {
                Error = reason,
                OfferId = offerId.ToString()
            };
        }
    }
}
