/*
 * Runs the gift-card limit extension offer: it loads remote assets, fetches the first payment
 * option of the GiftAfterPurchasePopup page, stores it, and shows a popup with the extra card
 * count and gem price. Clicking the popup buys the option with gems. Success records the purchase
 * in the statistics and completes with Success; other outcomes complete with Failed. Event-bus
 * subscriptions made in OnInitialize capture verified transactions and gem offers bought while the
 * popup is open. Those flags decide whether an insufficient-funds result is retried and which
 * analytics are sent. OnStop disposes the subscriptions and tears down the popup.
 */
using System;
using System.Linq;
using Evtero.Ext;
using System.Collections.Generic;
using System.Threading.Tasks;
using EventBus;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Controller;
using Core;
using Evtero;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Service;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Storage;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Payments.API;
using BRITEVEX.Payments.API.Contracts.Service;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.TransactionStatus;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.SecondCurrency.API;
using BRITEVEX.SecondCurrency.API.Enum;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Controller
{
    public class ExtendGiftCardsController : ControllerWithResultBase<ExtendGiftCardsResult>
    {
        /// <summary>
        /// SKU id compared with each main benefit's SkuId to find the benefit whose Delta is the
        /// number of extra gift cards.
        /// </summary>
        private const long AdditionalGiftCardSkuId = 206;

        private readonly IUIFactory _uiFactory;
        private readonly IRemoteAssetsHandler _remoteAssetsHandler;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IPaymentFlow _paymentFlow;
        private readonly IPaymentPageTemplateService _pageTemplateService;
        private readonly IExtendGiftCardsAnalytics _analytics;
        private readonly IEventBusService _busService;
        private readonly IGiftCardsStatistics _giftCardsStatistics;
        private readonly ISecondCurrencyBalanceService _balanceService;

        /// <summary>
        /// Stays null until OnStart creates it, or if creation fails, which is why OnStop checks it
        /// before closing and unsubscribing.
        /// </summary>
        private ExtendGiftCardsLimitOfferPopup _cardsOfferView;
        
        /// <summary>
        /// Holds the event-bus subscriptions made in OnInitialize; OnStop disposes all of them
        /// together.
        /// </summary>
        private readonly List<IDisposable> _subcriptions = new List<IDisposable>();

        /// <summary>
        /// Set on the first purchase click so that closing the popup afterwards is not reported as
        /// ignoring the offer.
        /// </summary>
        private bool _triedPurchase;

        /// <summary>
        /// Last verified payment transaction seen on the bus; its ticket is passed to analytics
        /// only when gems were bought from an offer.
        /// </summary>
        private ITransactionStatusModel _transaction;
        /// <summary>
        /// Keeps the ignore event to at most one, even if Closed is raised more than once.
        /// </summary>
        private bool _sentIgnore;
        /// <summary>
        /// Cleared on each purchase click and set when a bus event reports gems bought from a
        /// GiftAfterPurchasePackage or FirstBuyOffer page. It decides the retry after insufficient
        /// funds and the statistics flag.
        /// </summary>
        private bool _gemsPurchasedFromOffer;
        private IExtendGiftCardsStorage _extendGiftCardsStorage;

        public ExtendGiftCardsController(
            IUIFactory uiFactory,
            IRemoteAssetsHandler remoteAssetsHandler,
            IOverlayFactory overlayFactory,
            IPaymentFlow paymentFlow,
            IPaymentPageTemplateService pageTemplateService,
            IExtendGiftCardsAnalytics analytics,
            IEventBusService busService,
            IGiftCardsStatistics giftCardsStatistics,
            ISecondCurrencyBalanceService balanceService,
            IExtendGiftCardsStorage extendGiftCardsStorage)
        {
            _uiFactory = uiFactory;
            _remoteAssetsHandler = remoteAssetsHandler;
            _overlayFactory = overlayFactory;
            _paymentFlow = paymentFlow;
            _pageTemplateService = pageTemplateService;
            _analytics = analytics;
            _busService = busService;
            _giftCardsStatistics = giftCardsStatistics;
            _balanceService = balanceService;
            _extendGiftCardsStorage = extendGiftCardsStorage;
        }

        protected override void OnInitialize()
        {
            // Registered at initialization, before the popup exists, so that gem purchases and
            // transactions made from other offers during this flow are recorded.
            var transactionHandler = _busService.Subscribe<ITransactionStatusModel>("Payments", "PaymentTransactionVerified", OnTransactionCreated);
            var gemsPurchasedHandler = _busService.Subscribe<PaymentPageType>("FeatureOffer", "FeatureOfferClosedWithBuySuccess", OnGemsFromOfferPurchased);
            _subcriptions.Add(transactionHandler);
            _subcriptions.Add(gemsPurchasedHandler);
        }

        protected override async void OnStart()
        {
            // The overlay covers loading and view creation only; leaving the using block removes
            // it before the popup is shown.
            using(_overlayFactory.Show(ViewContext))
            {
                var loaded = await _remoteAssetsHandler.RequestAndWait("extend_gift_cards", StopToken);
                // Every await can outlive the controller, so each one is followed by an
                // IsControllerAlive check before state is touched.
                if (!loaded || !IsControllerAlive)
                {
                    Complete(ExtendGiftCardsResult.Failed);
                    return;
                }

                var pageModel =
                    await _pageTemplateService.GetPaymentPage(new[] {PaymentPageType.GiftAfterPurchasePopup});
                if(pageModel == null || !IsControllerAlive)
                {
                    Complete(ExtendGiftCardsResult.Failed);
                    return;
                }

                // Only the first payment option of the page is offered.
                var optionModel = pageModel.FirstPaymentOption;
                if (optionModel == null)
                {
                    Complete(ExtendGiftCardsResult.Failed);
                    return;
                }

                // Must be stored before the handlers are attached, because BuyInternal and the
                // view setup read the option back through _extendGiftCardsStorage.Model.
                _extendGiftCardsStorage.SetModel(optionModel);

                _cardsOfferView =
                    await _uiFactory.CreateAndInitializeAsync<ExtendGiftCardsLimitOfferPopup>();
                // A controller stopped during view creation returns without calling Complete.
                if(!IsControllerAlive)
                    return;

                if (_cardsOfferView == null || !IsControllerAlive)
                {
                    Complete(ExtendGiftCardsResult.Failed);
                    return;
                }

                // Analytics and the view receive the same delta; for example, a benefit with Delta
                // 3 gives 3 to both, and a missing benefit gives 0.
                _analytics.SetGemsOfferNumber(GetAdditionalCardsAmount(_extendGiftCardsStorage.Model));

                _cardsOfferView.SetDeltaAmount(GetAdditionalCardsAmount(_extendGiftCardsStorage.Model));
                _cardsOfferView.SetPrice(_extendGiftCardsStorage.Model.Cost);
                _cardsOfferView.OnClick += OnPurchaseClicked;
                _cardsOfferView.Closed += OnOfferClosed;
            }

            // Awaited after the overlay is gone; the outcome reaches the controller through the
            // OnClick and Closed handlers, not through this await.
            await this.ShowPopup(_cardsOfferView);
        }

        private void OnOfferClosed(OperationResult<Unit> result)
        {
            // A close after a purchase attempt is not counted as an ignore, but it still completes
            // with Failed.
            if (!_triedPurchase && !_sentIgnore)
            {
                _sentIgnore = true;
                _analytics.SendIgnoreGemsPaymentPage();
            }
            
            Complete(ExtendGiftCardsResult.Failed);
        }

        private void OnGemsFromOfferPurchased(PaymentPageType paymentPageType)
        {
            if (paymentPageType == PaymentPageType.GiftAfterPurchasePackage ||
                paymentPageType == PaymentPageType.FirstBuyOffer)
            {
                _gemsPurchasedFromOffer = true;
            }
        }

        private void OnTransactionCreated(ITransactionStatusModel transactionStatusModel)
        {
            _transaction = transactionStatusModel;
        }

        /// <summary>
        /// Looks for the first main benefit whose SKU matches the constant and reads its
        /// additional-gift-card data. It returns that Delta, or 0 when no such benefit exists.
        /// </summary>
        private static int GetAdditionalCardsAmount(PaymentPageTemplateOptionModel optionModel)
        {
            return optionModel.MainBenefits
                .ToList()
                .FirstOrDefault(p => (long) p.SkuId == AdditionalGiftCardSkuId)
                ?.GetBenefitData<PaymentPageTemplateAdditionalGiftCardModel>().Delta ?? 0;
        }


        private async Task BuyInternal()
        {
            // Charges the option's Cost in gems for its PageAttributeId, with AfterBuyOfferPackage
            // as the transaction source.
            var purchaseResult = await _paymentFlow.BuyWithSecondCurrency(this, _extendGiftCardsStorage.Model.PageAttributeId, _extendGiftCardsStorage.Model.Cost,
                TransactionSourceType.AfterBuyOfferPackage, CurrencyId.Gems, true, true);

            switch (purchaseResult)
            {
                case SecondCurrencySpendingResultType.PurchaseSucceeded:
                    _giftCardsStatistics.SetPurchased(_gemsPurchasedFromOffer);
                    if (_gemsPurchasedFromOffer)
                    {
                        _analytics.SetTransactionId(_transaction?.TransactionTicket);
                    }
                    Complete(ExtendGiftCardsResult.Success);
                    break;
                // When gems were just bought from an offer, the cached balance may not yet include
                // them. The balance is refreshed and the purchase retried recursively, once per
                // InsufficientFunds result while the flag stays set.
                case SecondCurrencySpendingResultType.InsufficientFunds:
                    if (_gemsPurchasedFromOffer)
                    {
                        await _balanceService.RefreshBalance(BalanceUpdateType.AfterPurchase);
                        if(!IsControllerAlive)
                            return;
                        
                        await BuyInternal();
                    }
                    else
                    {
                        _analytics.SendIgnoreOutOfGems();
                        Complete(ExtendGiftCardsResult.Failed);
                    }
                    break;
                default:
                    _analytics.SendIgnoreOutOfGems();
                    Complete(ExtendGiftCardsResult.Failed);
                    break;
            }
        }

        /// <summary>
        /// An async void event handler; it resets the offer flag so that only gem purchases made
        /// after this click count.
        /// </summary>
        private async void OnPurchaseClicked()
        {
            _gemsPurchasedFromOffer = false;
            _triedPurchase = true;
            await BuyInternal();
        }

        /// <summary>
        /// Disposes the subscriptions first and then closes the popup while its handlers are still
        /// attached. It detaches them before disposing the view.
        /// </summary>
        protected override void OnStop()
        {
            TypeExtensions.DisposeAll(_subcriptions);
            if (_cardsOfferView != null)
            {
                _cardsOfferView?.DoClose(Unit.Nothing);
                _cardsOfferView.OnClick -= OnPurchaseClicked;
                _cardsOfferView.Closed -= OnOfferClosed;
                _cardsOfferView.Dispose();
            }
        }

        protected override void OnDispose()
        {
            
        }
    }
}
