/*
 * Runs the purchase of one personal offer. On start it logs a buy action, fills a popup with the
 * offer's assets, price areas, button text and side indications, and shows the popup until the
 * user closes it, the offer ends, a refresh removes it, or the controller stops. A buy click runs
 * IPaymentFlow.Buy and passes CreateTransactionFromOffer as the callback that gets a transaction
 * id from the offers service. It then shows a restricted, failure or success popup according to
 * the returned status. The _buying flag and _closePopupCts are shared by the popup loop, the click
 * handler, RefreshOffer and OnPersonalOfferEnded, so an offer that ends or vanishes during a
 * payment does not close the popup.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Threading;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Payments.API.Contracts.Service;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Gifts;
using SYDENOR.Common.Logging;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Orchestrator.Contracts;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.DrinksOnUs;
using BRITEVEX.Shared.ExtraPicksIndication.Model;
using BRITEVEX.Shared.Model;
using BRITEVEX.Shared.PersonalOffers;
using BRITEVEX.Shared.PersonalOffers.View;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.PersonalOffersV2.Model;
using BRITEVEX.Shared.PersonalOffersV2.Service;
using BRITEVEX.Shared.Raffles.Controller;
using BRITEVEX.Shared.SlotoClub.Command;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.StampCards.Api.Extensions;
using BRITEVEX.Tournamania.API.Extensions;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.Shared.ExtraPicksIndication.Service;
using BRITEVEX.Shared.Collectibles;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.TextResources;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Trs.API.Model;
using BRITEVEX.SlotoCards.API.Extensions;
using XLog;
using IApplicationStateHolder = BRITEVEX.Contracts.GameState.IApplicationStateHolder;
using CreateTransactionResult = BRITEVEX.Payments.API.Model.Result.CreateTransactionResult;


namespace BRITEVEX.Shared.PersonalOffersV2.Controller
{
    using PaymentFlowResult = BRITEVEX.Payments.API.Model.Result.PaymentFlowResult;
    using PaymentFlowStatus = BRITEVEX.Payments.API.Model.PaymentFlowStatus;
    using PaymentType = BRITEVEX.Payments.API.Model.PaymentType;
    using GameFeature = BRITEVEX.Shared.API.Model.Lobby.GameFeature;

    /// <summary>
    /// The double result passed to Complete is the offer's coins amount after a successful payment,
    /// and 0 on every other exit.
    /// </summary>
    public class BuyPersonalOfferV2Controller : ControllerWithResultBase<double>
    {
        /// <summary>
        /// Carries the per-instance inputs that arrive with the injected services; the controller's
        /// constructor copies both into fields.
        /// </summary>
        public class Parameters
        {
            public readonly PersonalOfferV2 PersonalOffer;

            public readonly BuyActionSource BuyActionSource;

            public Parameters(PersonalOfferV2 personalOffer,
                BuyActionSource buyActionSource)
            {
                PersonalOffer = personalOffer;
                BuyActionSource = buyActionSource;
            }
        }
        private static readonly Logger Log = LogManager.Default.GetLogger("BuyPersonalOfferController");
        private readonly IPaymentFlow _paymentFlow;
        private readonly IPaymentPopups _paymentPopups;
        private readonly Game _game;
        private readonly GameSession _gameSession;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactoryWithText _overlayFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly IPersonalOffersV2Service _personalOffersService;
        private readonly ITrsService _trsService;
        private readonly TrsUiCustomizer _trsUiCustomizer;
        private readonly CommandFactory _commandFactory;
        private readonly DynamicConfig.IDynamicConfig _dynamicConfig;
        private readonly GiftAfterPurchaseCardTypeProvider _cardTypeProvider;
        private readonly BRITEVEX.StampCards.Api.IStampCardsIndicationService _stampCardsIndicationService;
        private readonly ICollectiblesService _collectiblesService;
        private readonly IExtraPicksIndicationService _extraPicksIndicationService;
        private readonly IApplicationStateHolder _applicationStateHolder;
        private readonly IAfterPurchaseBonusIndicatorsService _bonusIndicatorsService;

        /// <summary>
        /// Created in OnInitialize and disposed in OnDispose; OnStart and every handler assume it
        /// is already set.
        /// </summary>
        private BuyPersonalOfferPopup _popup;
        /// <summary>
        /// Exists only while the popup is being shown and is reset to null in OnStart's finally, so
        /// ClosePopup and RefreshOffer do nothing when no popup is up.
        /// </summary>
        private CancellationTokenSource _closePopupCts;
        /// <summary>
        /// Chosen in OnStart from which price areas are shown, and sent with the completed and
        /// cancelled impression events.
        /// </summary>
        private CrossoutPo _crossoutPo;
        /// <summary>
        /// True from a buy click that passed the expiry check until CompleteBuy; while set, a null
        /// refresh or an ended offer leaves the popup open.
        /// </summary>
        private bool _buying;

        private readonly BuyActionSource _buyActionSource;
        /// <summary>
        /// Replaced by RefreshOffer when an offer with the same offerId arrives, so later reads,
        /// including the transaction callback, see the newest data.
        /// </summary>
        private PersonalOfferV2 _personalOffer;

        /// <summary>
        /// Loaded in OnStart; ShowSuccessPopup treats a non-empty array as a purchase made with a
        /// gift card.
        /// </summary>
        private PaymentOptionCard[] _purchaseGiftCards;
        /// <summary>
        /// Set by ShowRafflesIndication and awaited by UpdateSlotoClubManiaPointIndication, which
        /// is why OnStart calls them in that order; awaiting it while still null would throw.
        /// </summary>
        private Task<bool> _showRaffleTickets;

        public BuyPersonalOfferV2Controller(Parameters parameters,
            IPaymentFlow paymentFlow,
            IPaymentPopups paymentPopups,
            Game game,
            GameSession gameSession,
            UIFactory uiFactory,
            IOverlayFactoryWithText overlayFactory,
            RenvatraAnalytics analytics,
            IPersonalOffersV2Service personalOffersService,
            ITrsService trsService,
            TrsUiCustomizer trsUiCustomizer,
            CommandFactory commandFactory,
            DynamicConfig.IDynamicConfig dynamicConfig,
            ICollectiblesService collectiblesService,
            GiftAfterPurchaseCardTypeProvider cardTypeProvider,
            BRITEVEX.StampCards.Api.IStampCardsIndicationService stampCardsIndicationService,
            IExtraPicksIndicationService extraPicksIndicationService,
            IApplicationStateHolder applicationStateHolder, IAfterPurchaseBonusIndicatorsService bonusIndicatorsService)
        {
            _personalOffer = parameters.PersonalOffer;
            _buyActionSource = parameters.BuyActionSource;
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
            _bonusIndicatorsService = bonusIndicatorsService;
        }

        public PersonalOfferV2 CurrentOfferV2 => _personalOffer;

        /// <summary>
        /// A null offer closes the popup and completes with 0, but only when no purchase runs and
        /// the popup is shown with its token not yet cancelled, so repeated null refreshes complete
        /// once.
        /// </summary>
        public void RefreshOffer(PersonalOfferV2 po)
        {
            if (po == null && !_buying && _closePopupCts != null && !_closePopupCts.IsCancellationRequested)
            {
                _closePopupCts.Cancel();
                Complete(0);
            }

            // Only an offer with the stored offerId replaces it and updates the popup; an offer
            // with another id is ignored, and a null offer never reaches this step.
            if (_personalOffer != null && po != null && _personalOffer.Offer.offerId == po.Offer.offerId)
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
            // Created here so that OnStart, which runs later, can fill and show it.
            _popup = _uiFactory.CreateAndInitialize<BuyPersonalOfferPopup>();
        }

        protected override async void OnStart()
        {
            // Logs the buy action before anything is loaded, so the event is sent even if the
            // popup is never shown.
            _analytics.LogEvent(_analytics.CreateEventBuilder(BuyActionEvents.UserBuyActionEvent(_buyActionSource, _applicationStateHolder.ApplicationState)).ApplyFunnel("transaction").Build());

            if (_gameSession.Features.Contains(GameFeature.LuckySpin))
            {
                _popup.EnableLuckySpin();
            }
            // Neither call is awaited; both indications fill in while the rest of OnStart
            // continues.
            ShowRafflesIndication(_personalOffer.Offer.offerCoinsCost);
            UpdateSlotoClubManiaPointIndication();

            // The base-price area needs its feature and a positive discount; the bonus area needs
            // its feature and a positive basic coins amount.
            var hasBasicPrice = _gameSession.Features.Contains(GameFeature.PersonalOfferShowBasePrice) && _personalOffer.Offer.discountPercent > 0;
            var hasBonusInfo = _gameSession.Features.Contains(GameFeature.PersonalOfferBonusInfo) && _personalOffer.Offer.basicCoinsAmount > 0;
            var splitButtonText = ResolveButtonText(_gameSession.Features.Contains(GameFeature.PersonalOfferAcceptNowButton));

            // The row is picked by hasBasicPrice and the column by hasBonusInfo. For example,
            // hasBasicPrice true and hasBonusInfo false gives [1,0], which is SecondDynamicArea;
            // false and true gives FirstDynamicArea; both true give Both.
            _crossoutPo = new[,]
            {  
                {CrossoutPo.None, CrossoutPo.FirstDynamicArea}, 
                {CrossoutPo.SecondDynamicArea, CrossoutPo.Both} 
            }[hasBasicPrice ? 1 : 0, hasBonusInfo ? 1 : 0];

            // The overlay stays up while the assets are fetched and the popup is initialized, and
            // goes away when the using block ends.
            using (_overlayFactory.Show(this.ViewContext))
            {
                var sasServerImagePath = await _personalOffersService.GetOfferAssets(_personalOffer.AssetId);

                // The fetched value is written into the offer before Initialize reads it.
                _personalOffer.Offer.imageStream = sasServerImagePath;

                await _popup.Initialize(_personalOffer, hasBasicPrice, hasBonusInfo, splitButtonText);
            }

            // Loaded after the overlay closes; the result is used only after a successful payment.
            var cardOptions = await _cardTypeProvider.LoadCardOptions(GiftAfterPurchasePaymentId.PersonalOffer, _personalOffer.Offer.offerId);
            _purchaseGiftCards = cardOptions;

            // If the controller was stopped during the awaits above, it completes with 0 and the
            // popup is never shown.
            if (StopToken.IsCancellationRequested)
            {
                Complete(0);
                return;
            }

            // Fire-and-forget: the banner appears later, if at all, and only while the controller
            // is alive.
            ShowSlotoCardsBannerIfAvailable();

            //обновление srPoints
            _trsUiCustomizer.Customize(_popup, (int)_personalOffer.srPoints);

            // The flag tells whether either price area was shown.
            _analytics.LogEvent(_analytics.CreateEventBuilder(PoEvents.PoImpressionSuccessEvent(_personalOffer.Offer, hasBasicPrice || hasBonusInfo)).ApplyFunnel("transaction").Build());

            // The handlers stay attached only while the popup is shown; the finally block removes
            // them.
            _popup.BuyPersonalOfferClicked += OnBuyPersonalOfferClicked;
            _popup.PersonalOfferEnded += OnPersonalOfferEnded;
            try
            {
                _closePopupCts = new CancellationTokenSource();
                // The show ends when either the controller stops or ClosePopup cancels
                // _closePopupCts.
                var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(StopToken, _closePopupCts.Token);

                // The popup is shown from the game thread environment.
                await SwitchContext.To(_game.GameThreadEnvironment);
                var result = await ViewContext.Show(_popup, linkedCts.Token);

                // A completed result is treated as the user closing the popup without buying; a
                // show ended by a cancelled token skips this, and the path that cancelled it
                // completes the controller instead.
                if (result.IsCompleted)
                {
                    CompleteBuy();
                    Complete(0);

                    _analytics.LogEvent(_analytics.CreateEventBuilder(PoEvents.PoImpressionUserCanceledActionEvent(_personalOffer.Offer, _crossoutPo)).ApplyFunnel("transaction").Build());
                }
            }
            finally
            {
                // Reset first, so a late refresh or an ended offer cannot cancel a show that is
                // already over.
                _closePopupCts = null;
                _popup.BuyPersonalOfferClicked -= OnBuyPersonalOfferClicked;
                _popup.PersonalOfferEnded -= OnPersonalOfferEnded;
            }
        }

        /// <summary>
        /// Shows mania points only when the repository has data and the raffle indication reported
        /// false, so the two indications never appear together; otherwise it hides the indication.
        /// It waits for the exchange-rate command before converting offerCoinsCost, and it checks
        /// IsControllerAlive after each await so that it never touches a disposed popup.
        /// </summary>
        private async void UpdateSlotoClubManiaPointIndication()
        {
            var slotoClubModel = _gameSession.SlotoClubModelRepository;
            if (!slotoClubModel.IsEmpty && !await _showRaffleTickets)
            {
                if (!IsControllerAlive)
                    return;
                _popup.ShowManiaPointIndication();

                var coinValue = _personalOffer.Offer.offerCoinsCost;
                await
                    _commandFactory.Get<UpdateSlotoClubExchangeRateDataCommand>()
                        .Execute(coinValue);
                if (!IsControllerAlive)
                    return;
                // Uses the rate the command just refreshed to convert the coin cost into points.
                var maniValue = slotoClubModel.GetManiaPointByPaymentValue(coinValue);
                _popup.ShowManiaPointValue(maniValue);
            }
            else
            {
                _popup.HideManiaPointIndication();
            }
        }

        /// <summary>
        /// Stores the command's task when the raffle feature is enabled, and an already finished
        /// false task otherwise, so the awaiting code works either way.
        /// </summary>
        private void ShowRafflesIndication(double prices)
        {
            _showRaffleTickets =
                _gameSession.IsFeatureEnabled(GameFeature.RaffleTickets_PersonalOffer_PerRaffle) ?
                    _commandFactory.Get<ShowRaffleTicketsIndicationCommand>()
                        .Execute(StopToken, prices, _popup) :
                        Task.FromResult(false);
        }

        protected override void OnStop()
        {
        }

        /// <summary>
        /// Releases the popup created in OnInitialize.
        /// </summary>
        protected override void OnDispose()
        {
            _popup.Dispose();
        }

        /// <summary>
        /// Each guard logs why no banner is shown. Only the first payment option is checked: its
        /// bundle must contain an item with skuId 43. That item's packageId is sent to the
        /// collectibles service, and the first returned entry is shown if the controller is still
        /// alive and the result is not empty.
        /// </summary>
        private async void ShowSlotoCardsBannerIfAvailable()
        {
            if (!_collectiblesService.IsFeatureOn)
            {
                return;
            }

            var paymentPage = _personalOffer.paymentPage;
            if(paymentPage == null || paymentPage.options.IsNullOrEmpty())
            {
                Log.Info("SlotoCardsBanner not shown, because personalOffer.paymentPage == null || personalOffer.paymentPage.options.IsNullOrEmpty()");
                return;
            }

            var bundle = paymentPage.options[0].bundle;
            if(bundle == null || bundle.bundleItems == null)
            {
                Log.Info("SlotoCardsBanner not shown, because bundle == null || bundle.bundleItem == null");
                return;
            }

            // Find returns null when no item matches, which the next check handles.
            var slotoCardsBundleItem = bundle.bundleItems.Find(item => item.skuId == 43);
            if(slotoCardsBundleItem == null)
            {
                Log.Info("SlotoCardsBanner not shown, because slotoCardsBundleItem == null");
                return;
            }

            var promoPackageId = slotoCardsBundleItem.skuData.packageId;
            var banner = await _collectiblesService.GetPersonalOfferV2Banner(new []{(long)promoPackageId});
            if (IsControllerAlive && !banner.IsEmpty)
            {
                _popup.ShowSlotoCards(banner.Data.First());
            }
        }

        /// <summary>
        /// With the feature on, the configured text falls back to the localized accept-now resource
        /// when it is missing or empty. With the feature off, the other key is read with no
        /// fallback, so the result can be empty.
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
        /// Checks expiry first and, before _buying is set, closes the popup, shows a failure popup
        /// and completes with 0. Otherwise it runs the payment behind a text overlay and then
        /// handles the outcome by status.
        /// </summary>
        private async void OnBuyPersonalOfferClicked()
        {
            Log.Info(LogCategory.Feature | LogCategory.Event | LogCategory.Payments, $"Buy personal offer clicked");

            _analytics.LogEvent(_analytics.CreateEventBuilder(PoEvents.PoImpressionUserCompletedActionEvent(_personalOffer.Offer, _crossoutPo)).ApplyFunnel("transaction").Build());

            _analytics.LogEvent(_analytics.CreateEventBuilder(PaymentTrackingEvents.PaymentPageUserActionCompletedEvent(_personalOffer.Offer.imageUrl, string.Empty,
                _personalOffer.Offer.offerCoinsCost.ToString(), "0", "0",
                _personalOffer.Offer.offerCoinsAmount.ToString(),1 ,null)).ApplyFunnel("transaction").Build());

            if (_personalOffer.HasExpired)
            {
                ClosePopup();
                await _paymentPopups.ShowPurchaseFailedPopup(this, "");
                Complete(0);
                return;
            }

            // Set before the payment starts, so an offer ending or a null refresh during the
            // payment does not close the popup.
            _buying = true;
            PaymentFlowResult paymentResult;
            using (_overlayFactory.WithText(AppResources.YourPurchaseIsInProcess, 3000).Show(ViewContext))
            {
                // The lambda reads _personalOffer when the flow calls it, not when it is created,
                // so a refresh that happens in between is used.
                Func<Task<CreateTransactionResult>> createTransactionFunc = () => CreateTransactionFromOffer(_personalOffer);
                paymentResult = await _paymentFlow.Buy(PaymentType.PersonalOfferV2, _personalOffer.Offer.mobileProductID, _personalOffer.Offer.offerCoinsCost, createTransactionFunc, StopToken);
            }

            Log.Info(LogCategory.Feature | LogCategory.Payments, $"Payment flow after buying personal offer with result {paymentResult.Status}");

            // A cancelled payment leaves the popup up so the user can try again; only if the offer
            // expired meanwhile does the controller complete with 0.
            if (paymentResult.Status == PaymentFlowStatus.Canceled)
            {
                CompleteBuy();
                if(_personalOffer.HasExpired)
                {
                    Complete(0);
                }
                return;
            }
            // Every status except Canceled closes the purchase popup before any result popup is
            // shown.
            ClosePopup();

            // Stays 0 unless the payment succeeded.
            var amount = 0d;
            try
            {
                switch (paymentResult.Status)
                {
                    case PaymentFlowStatus.RestrictedUser:
                        await _paymentPopups.ShowPaymentsRestrictedPopup(this);
                        break;

                    case PaymentFlowStatus.Failed:
                        await _paymentPopups.ShowPurchaseFailedPopup(this, "");
                        break;

                    case PaymentFlowStatus.Refund:
                        await _paymentPopups.ShowPurchaseFailedPopup(this, "");
                        break;

                    case PaymentFlowStatus.Successful:

                        // Assigned before the success handling is awaited, so the finally block
                        // still completes with the coins amount if that handling throws.
                        amount = _personalOffer.Offer.offerCoinsAmount;
                        await HandleOfferBoughtSuccess();
                        
                        break;

                    case PaymentFlowStatus.Unavailable:
                        // Passes the payment object so the failure popup can be chosen from it.
                        await _paymentPopups.ChooseAndShowPurchaseFailedPopup(this, paymentResult.Payment);
                        break;

                }
            }
            finally
            {
                // Runs even if a popup throws; statuses not listed in the switch also reach it and
                // complete with 0.
                CompleteBuy();
                Complete(amount);
            }
        }

        /// <summary>
        /// Refreshes the loyalty status, then locks the view context for the rest of the success
        /// handling. Inside the lock it checks the stamp-card indication and shows the drinks
        /// variant of the success popup when any bundle item has cocktailBonusOn.
        /// </summary>
        private async Task HandleOfferBoughtSuccess()
        {
            var amount = _personalOffer.Offer.offerCoinsAmount;

            //обновление индекса лояльности
            _trsService.UpdateLoyaltyStatus();

            using (var lockedContext = await ViewContext.Lock())
            {
                var purchaseWithStampCard = await StampCardIndicationCheck();

                // Stops if the controller was disposed while the stamp-card check was awaited.
                if (!IsControllerAlive)
                {
                    return;
                }

                // A missing page or option list gives false; options with a null bundle or null
                // items are skipped.
                var containsDrinksOption = _personalOffer.paymentPage?.options != null && _personalOffer.paymentPage.options
                    .Any(option => option.bundle?.bundleItems != null && option.bundle.bundleItems
                        .Any(item => item.skuData.cocktailBonusOn));

                if (containsDrinksOption)
                {
                    await ShowSuccessPopupWithDrinkOnUs(amount, lockedContext, purchaseWithStampCard);
                }
                else
                {
                    await ShowSuccessPopup(amount, purchaseWithStampCard);
                }
            }
        }

        private async Task ShowSuccessPopup(double amount, bool purchaseWithStampCard)
        {
            // A non-empty gift-card array loaded in OnStart marks the purchase as made with a
            // card.
            var purchaseWithCard = _purchaseGiftCards.Length > 0;
            var extraPicks = await GetExtraPicks();

            // Skips the popup if the controller died while extra picks were being fetched.
            if (IsControllerAlive)
            {
                await _paymentPopups.ShowSuccessPopup(this, amount, _personalOffer.Offer.offerCoinsCost, (long)(int)_personalOffer.srPoints, 0, 0, null, purchaseWithCard, purchaseWithStampCard, extraPicks);
            }
        }

        /// <summary>
        /// Shows the success popup inside the locked context, then, if the controller is still
        /// alive, opens drinks with the same locked context.
        /// </summary>
        private async Task ShowSuccessPopupWithDrinkOnUs(
            double amount,
            IViewContext lockedContext,
            bool purchaseWithStampCard)
        {
            await _paymentPopups
                .ShowSuccessPopupWithDrinkOnUs(this,
                    amount,
                    _personalOffer.Offer.offerCoinsCost,
                    (long)(int)_personalOffer.srPoints,
                    0,
                    lockedContext,
                    purchaseWithStampCard);
            if (IsControllerAlive)
            {
                //по этой причине можем переключить аккаунт по ошибке, если
                //пользователь каким-то образом ушел из лобби
                await _commandFactory.Get<OpenDrinksOnUsCommand>()
                    .Execute(this, lockedContext, false);
            }
        }

        /// <summary>
        /// Refreshes the expiration time only when either stamp-card feature is on, but returns the
        /// indication flag in every case.
        /// </summary>
        private async Task<bool> StampCardIndicationCheck()
        {
            if (_gameSession.IsFeatureEnabled(GameFeature.StampCardsV2) || _gameSession.IsFeatureEnabled(GameFeature.StampCardIndicationFixes))
            {
                await _stampCardsIndicationService.UpdateExpirationTime();
            }

            return _stampCardsIndicationService.IsIndicationEnabled;
        }

        /// <summary>
        /// Asks for payment rewards and reads the entry under key 0; if that key is missing,
        /// TryGetValue leaves extraPicks at 0.
        /// </summary>
        private async Task<long> GetExtraPicks()
        {
            var paymentRewards = await _extraPicksIndicationService.GetPaymentRewards(1, new[] { 0 });

            int extraPicks;
            paymentRewards.ExtraPicksRewards.TryGetValue(0, out extraPicks);
            return extraPicks;
        }

        /// <summary>
        /// Ignored while a purchase is running; otherwise it closes the popup and completes with 0.
        /// </summary>
        private void OnPersonalOfferEnded()
        {
            if (!_buying)
            {
                ClosePopup();
                Complete(0);
            }
        }

        private void ClosePopup()
        {
            // Cancelling this source cancels the linked token, which ends the show in OnStart; it
            // does nothing when no popup is shown.
            _closePopupCts?.Cancel();
        }

        /// <summary>
        /// Clears the purchase flag, so later ended-offer events and null refreshes can close the
        /// popup again.
        /// </summary>
        private void CompleteBuy()
        {
            _buying = false;
        }

        /// <summary>
        /// Requests a transaction for the offer's attributeId. An AppException is logged and leaves
        /// transactionId at 0; other exceptions propagate to the payment flow. A positive id
        /// returns a result holding the id. Zero or a negative value returns a result whose Error
        /// is, for example, "ErrorCode = 0".
        /// </summary>
        public async Task<CreateTransactionResult> CreateTransactionFromOffer(PersonalOfferV2 offer)
        {
            var attributeId = offer.attributeId;
            var offerId = offer.offerId;
            var transactionId = 0L;
            var cost = offer.Offer.offerCoinsCost;

            try
            {
                transactionId = await _personalOffersService.Purchase(attributeId);
            }
            catch (AppException exc)
            {
                Log.Error(LogCategory.Payments | LogCategory.Api, "Failed to create transaction for offer", exc);
            }

            if (transactionId > 0)
            {
                // The cost uses two decimals with the invariant culture, so 5 becomes "5.00"
                // whatever the device culture is.
                _analytics.LogEvent(
                    BRITEVEX.Analytics.EventStreaming.Events.ES.CreateTransactionResponseEvent(
                        "PersonalOffer",
                        transactionId.ToString(),
                        cost.ToString("F2", CultureInfo.InvariantCulture),
                        transactionId.ToString(),
                        string.Empty,
                        offerId.ToStringFast()));
                return new CreateTransactionResult
                {
                    TransactionId = transactionId.ToString(),
                    OfferId = offerId.ToString()
                };
            }

            // The failure reason carries the raw transactionId, which is 0 after a caught
            // exception.
            var reason = $"ErrorCode = {transactionId}";
            var productName = attributeId.ToString();
            Log.Warn(LogCategory.Payments | LogCategory.Api,
                $"Payment/PersonalOffer/CREATE_TRANSACTION_FAILED: ProductName = {productName}, Reason = {reason}");
            _analytics.LogEvent(BRITEVEX.Analytics.EventStreaming.Events.ES.CreateTransactionFailedEvent(
                "PersonalOffer",
                productName,
                cost.ToString("F2", CultureInfo.InvariantCulture),
                reason, string.Empty, offerId.ToString()));
            return new CreateTransactionResult
            {
                Error = reason,
                OfferId = offerId.ToString()
            };
        }
    }
}
