/*
 * Builds and logs analytics events for the extend-gift-cards offer. The controller supplies the
 * offer number and transaction ticket through setters. Each Send method calls CreateEvent with a
 * path-like description and an action type, applies the "transaction" funnel and logs the result.
 * CreateEvent combines the gem balance, details of the gem package offer and gift-card statistics
 * into one event.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Core;
using EventBus;
using EventStreaming;
using Evtero.Ext;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Model;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Payments.API;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.SecondCurrency.API;
using BRITEVEX.SecondCurrency.API.Enum;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Service
{
    public class ExtendGiftCardsAnalytics : IExtendGiftCardsAnalytics
    {
        private readonly RenvatraAnalytics _analytics;
        private readonly ISecondCurrencyBalanceService _secondCurrencyBalanceService;
        private readonly IPaymentPageTemplateService _paymentPageTemplateService;
        private readonly IGiftCardsStatistics _cardsStatistics;
        private readonly IEventBusService _busService;

        /// <summary>
        /// Set by the first CreateEvent call and never cleared, so every event from this instance
        /// carries that first timestamp.
        /// </summary>
        private DateTime? _firstActionTs;

        /// <summary>
        /// First option of the GiftAfterPurchasePackage page, fetched lazily; it is the source of
        /// the gems-bought amount and cost.
        /// </summary>
        private PaymentPageTemplateOptionModel _gemsOfferPP;

        /// <summary>
        /// Delta of extra cards supplied by the controller, sent as a field of every event.
        /// </summary>
        private int gemsOfferNumber;

        /// <summary>
        /// Included only by the two after-purchase events.
        /// </summary>
        private string _transactionId;
        

        public ExtendGiftCardsAnalytics(RenvatraAnalytics analytics,
                                        ISecondCurrencyBalanceService secondCurrencyBalanceService,
                                        IPaymentPageTemplateService pageTemplateService,
                                        IGiftCardsStatistics giftCardsStatistics)
        {
            _paymentPageTemplateService = pageTemplateService;
            _analytics = analytics;
            _secondCurrencyBalanceService = secondCurrencyBalanceService;
            _cardsStatistics = giftCardsStatistics;
        }

        private async Task<EventStreamEvent> CreateEvent(string desc, string actionType, string transactionId = "", bool gemsWasPurchased = false)
        {
            if (!_firstActionTs.HasValue)
                _firstActionTs = DateTime.UtcNow;

            // Fetched only while nothing is cached; if the page has no first option, the next
            // event tries again.
            if(_gemsOfferPP == null)
            {
                var pageModel = await _paymentPageTemplateService.GetPaymentPage(new[] { PaymentPageType.GiftAfterPurchasePackage}, default(PaymentPageType));
                _gemsOfferPP = pageModel.FirstPaymentOption;
            }

            var balance = _secondCurrencyBalanceService.GetCurrencyBalance(CurrencyId.Gems);

            long gemsBought = 0;
            double gemsCost = 0;
            // Only after-purchase events fill the gem fields; the others report 0 for both.
            if (gemsWasPurchased)
            {
                // Amount of the benefit with SkuId GemsPackage5, or 0 when that benefit or its
                // data is absent.
                gemsBought =
                    _gemsOfferPP.MainBenefits
                                .ToList()
                                .FirstOrDefault(p => p.SkuId == SkuId.GemsPackage5)
                                ?.GetBenefitData<PaymentPageTemplateBenefitDataSecondCurrencyModel>()
                                ?.Amount ??
                    0;

                gemsCost = _gemsOfferPP.Cost;
            }
           

            // Awaited one after another; the first two query the gift API through
            // GetSupportedGiftCards.
            var gemsWorthLeft = await _cardsStatistics.GiftCardsWorthLeft();
            var cardsLeft = await _cardsStatistics.GiftCardsLeft();
            var cardsTaken = await _cardsStatistics.NumberOfGiftsTaken();
            var gemsFromGiftsBought = await _cardsStatistics.CoinsReceivedFromGifts();

            var ts = _firstActionTs.Value.ToUnixTime();

            // All values are passed as strings. Balance, gems from gifts, cost and worth left are
            // formatted with the invariant culture, so the decimal separator does not follow the
            // device locale.
            return ES.ExtendGiftCardsEvent(Guid.NewGuid().ToString(),
                                           ts.ToString(),
                                           actionType,
                                           desc,
                                           balance.ToString(CultureInfo.InvariantCulture),
                                           gemsBought.ToString(),
                                           gemsFromGiftsBought.ToString(CultureInfo.InvariantCulture),
                                           cardsTaken.ToString(),
                                           transactionId,
                                           gemsCost.ToString(CultureInfo.InvariantCulture),
                                           gemsOfferNumber.ToString(),
                                           cardsLeft.ToString(),
                                           gemsWorthLeft.ToString(CultureInfo.InvariantCulture));
        }

        public void SetGemsOfferNumber(int number)
        {
            gemsOfferNumber = number;
        }

        public void SetTransactionId(string transactionId)
        {
            _transactionId = transactionId;
        }

        /// <summary>
        /// Like every Send method here, this is async void: the caller cannot await it or catch its
        /// failures, and the event is logged only after CreateEvent's awaits finish.
        /// </summary>
        public async void SendLeaveWithoutPurchase()
        {
            var evt = await CreateEvent("EGC->purchase->leave", "leave");
            _analytics.LogEvent(_analytics.CreateEventBuilder(evt)
                                          .ApplyFunnel("transaction")
                                          .Build());
        }

        public async void SendTakeGiftsWithoutPurchase()
        {
            var evt = await CreateEvent("EGC->purchase->take_gifts", "take_gifts");
            _analytics.LogEvent(_analytics.CreateEventBuilder(evt)
                   .ApplyFunnel("transaction")
                   .Build());
        }
        
        public async void SendTakeGiftsAfterPurchase()
        {
            // Passes the stored transaction ticket and marks gems as purchased, so the gem amount
            // and cost are filled in.
            var evt = await CreateEvent(
                $"EGC->out_of_gems->purchased_gems->purchase_EGC->take_gifts",
                "take_gifts",
                _transactionId,
                true);
            _analytics.LogEvent(_analytics.CreateEventBuilder(evt)
                                         .ApplyFunnel("transaction")
                                         .Build());
        }

        public async void SendLeavePageAfterPurchase()
        {
            var evt = await CreateEvent("EGC->out_of_gems->purchased_gems->purchase_EGC->leave_page", "leave_page", _transactionId, true);
            _analytics.LogEvent(_analytics.CreateEventBuilder(evt)
                                         .ApplyFunnel("transaction")
                                         .Build());
        }

        public async void SendIgnoreGemsPaymentPage()
        {
            var evt = await CreateEvent("EGC->Ignore", "Ignore");
            _analytics.LogEvent(_analytics.CreateEventBuilder(evt)
                                         .ApplyFunnel("transaction")
                                         .Build());
        }
        
        public async void SendIgnoreOutOfGems()
        {
            var evt = await CreateEvent("EGC->out_of_gems->Ignore", "Ignore");
            _analytics.LogEvent(_analytics.CreateEventBuilder(evt)
                                         .ApplyFunnel("transaction")
                                         .Build());
        }
    }
}
