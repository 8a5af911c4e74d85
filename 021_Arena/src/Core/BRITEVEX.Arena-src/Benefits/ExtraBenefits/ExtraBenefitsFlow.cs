/*
 * Drives a single-offer purchase for the extra benefits box. GetPaymentPage fetches a payment page
 * of the given type and caches its first option, that card's benefits and the dynamic UI asset id.
 * The price properties, both buy methods, the analytics trackers and SetupExtraBenefitsBox all
 * read that cached state, so GetPaymentPage must succeed first. Buying goes through the payment
 * flow with a callback that creates the transaction from the cached option, and each buy first
 * logs a user-action-completed analytics event. SetupExtraBenefitsBox publishes the cached
 * benefits on the event bus for the benefits box to render.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EventBus;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Analytics;
using BRITEVEX.ExtraBenefitsBox.Api.Events;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.Payments.API.Analytics.Extensions;
using BRITEVEX.Payments.API.Contracts.Benefits;
using BRITEVEX.Payments.API.Contracts.Service;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using XLog;
using PaymentPageTemplateOptionModel = PaymentPageTemplate.API.Model.PaymentPageTemplateOptionModel;
using PaymentPageTemplateModel = PaymentPageTemplate.API.Model.PaymentPageTemplateModel;

namespace BRITEVEX.Arena.Benefits
{
    public class ExtraBenefitsFlow : IExtraBenefitsFlow
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ExtraBenefitsFlow));

        private readonly IPaymentPageTemplateService _paymentPageTemplateService;
        private readonly RenvatraAnalytics _analytics;
        private readonly IPaymentSystem _paymentSystem;
        private readonly IPaymentFlow _paymentFlow;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly ICurrencyFormatter _currencyFormatter;

        /// <summary>
        /// These three fields are replaced together on each successful GetPaymentPage and keep
        /// their old values when a fetch fails.
        /// </summary>
        private string _dynamicAssetId = string.Empty;
        private PaymentPageTemplateOptionModel _paymentOption;
        private PaymentPageTemplateBenefitModel[] _paymentBenefits;

        public ExtraBenefitsFlow(IPaymentPageTemplateService paymentPageTemplateService, RenvatraAnalytics analytics,
            IPaymentSystem paymentSystem, IPaymentFlow paymentFlow, IEventBusPublisher eventBusPublisher,
            ICurrencyFormatter currencyFormatter)
        {
            _paymentPageTemplateService = paymentPageTemplateService;
            _analytics = analytics;
            _paymentSystem = paymentSystem;
            _paymentFlow = paymentFlow;
            _eventBusPublisher = eventBusPublisher;
            _currencyFormatter = currencyFormatter;
        }

        /// <summary>
        /// Before a page is loaded these properties return 0, false or an empty string instead of
        /// failing.
        /// </summary>
        public double PurchaseCost => _paymentOption?.Cost ?? 0;

        public string DynamicAssetId => _dynamicAssetId;

        public bool CanBePurchaseWithSlotoBucks => _paymentOption?.CanBePurchaseWithSlotoBucks ?? false;

        public string FormattedCostWithCurrencySign
        {
            get
            {
                if (_paymentOption == null)
                {
                    return string.Empty;
                }
                return _currencyFormatter.FormatCostWithSign(_paymentOption);
            }
        }

        /// <summary>
        /// Unlike the properties, the buy and tracking methods use _paymentOption directly and need
        /// a page loaded first.
        /// </summary>
        public Task<PaymentFlowResult> BuyWithMoney(TransactionSourceType transactionSourceType, PaymentType paymentType, string dialogName, CancellationToken token)
        {
            AddAnalytics(dialogName);
            // The flow receives a factory delegate rather than a started task, so the payment flow
            // decides when, and whether, CreateTransaction runs.
            return _paymentFlow.Buy(paymentType, _paymentOption.MobileProductName,
                _paymentOption.Cost, () => CreateTransactionFactoryTask(transactionSourceType, paymentType), token);
        }

        /// <summary>
        /// The SlotoBucks path also passes the page attribute id and the option's optional prices,
        /// and takes no cancellation token.
        /// </summary>
        public Task<PaymentFlowResult> BuyWithSlotoBucks(IControllerBase controller, TransactionSourceType transactionSourceType, PaymentType paymentType, string dialogName)
        {
            AddAnalytics(dialogName);
            return _paymentFlow.BuyWithSlotoBucks(controller, _paymentOption.PageAttributeId, paymentType,
                _paymentOption.MobileProductName, _paymentOption.Cost, _paymentOption.OptionalPrices,
                () => CreateTransactionFactoryTask(transactionSourceType, paymentType));
        }

        public async Task<bool> GetPaymentPage(PaymentPageType type, KeyValuePair<string, string>[] additionalParameters)
        {
            Log.Info($"Requesting payment page type:{type}");
            var paymentPageTemplateModel =
                await _paymentPageTemplateService.GetPaymentPageWithParameters(
                    new[] {type}, additionalParameters);
            // Checked against PaymentPageTemplateModel.Empty; on that result nothing is cached and
            // false is returned.
            if (paymentPageTemplateModel == PaymentPageTemplateModel.Empty)
            {
                Log.Error("Get payment page failed, PaymentPageTemplateModel is empty");
                return false;
            }

            // Only the first option of the first card of the first card holder is used, and any
            // further cards or options on the page are ignored.
            _paymentOption = paymentPageTemplateModel.CardHolders[0].Cards[0].Options[0];
            _paymentBenefits = paymentPageTemplateModel.CardHolders[0].Cards[0].Benefits;
            _dynamicAssetId = paymentPageTemplateModel.DynamicUi.AssetId;
            return true;
        }

        public void TrackImpressionSuccess(string dialogName)
        {
            // The impression, cancel and completed events share one shape: an empty first
            // argument, the SKU id of the option's first main benefit, the cost and the dialog
            // name, all in the transaction funnel.
            _analytics.LogEvent(_analytics
                .CreateEventBuilder(MonetizationDialogImpressionEvents
                    .MonetizationDialogImpressionSuccessEvent(string.Empty,
                        _paymentOption.MainBenefits[0].SkuId.ToString(), _paymentOption.Cost, dialogName))
                .ApplyFunnel("transaction")
                .Build());
        }

        public void TrackUserActionCanceled(string dialogName)
        {
            _analytics.LogEvent(_analytics
                .CreateEventBuilder(MonetizationDialogImpressionEvents
                    .MonetizationDialogUserActionCancelledEvent(string.Empty,
                        _paymentOption.MainBenefits[0].SkuId.ToString(), _paymentOption.Cost, dialogName))
                .ApplyFunnel("transaction")
                .Build());
        }

        public void SetupExtraBenefitsBox(Evtero.Scene.V3.ContainerNode containerNode, PaymentPageType ppType)
        {
            // The public overload fixes the event name; the private one takes it as a parameter.
            SetupExtraBenefitsBox("ExtraBenefitsBox.SetExtraBenefitsOnView", containerNode, ppType);
        }

        private void SetupExtraBenefitsBox(string eventName, Evtero.Scene.V3.ContainerNode containerNode, PaymentPageType ppType)
        {
            // Null benefits, meaning no page has been loaded yet, or an empty array skip
            // publishing and log an error.
            if (_paymentBenefits == null || _paymentBenefits.Length == 0)
            {
                Log.Error("Benefit box not shown payment benefits are empty");
                return;
            }

            // Sent to the ExtraBenefitsBox target with the container to draw into, the cached
            // benefits, the page type and the dynamic asset id.
            _eventBusPublisher.Publish("ExtraBenefitsBox", eventName, new SetExtraBenefitsBoxEventData
            {
                Container = containerNode,
                Benefits = _paymentBenefits,
                PaymentPageType = ppType,
                AssetId = DynamicAssetId
            });
        }

        private void AddAnalytics(string dialogName)
        {
            _analytics.LogEvent(_analytics
                .CreateEventBuilder(MonetizationDialogImpressionEvents
                    .MonetizationDialogUserActionCompletedEvent(string.Empty,
                        _paymentOption.MainBenefits[0].SkuId.ToString(), _paymentOption.Cost, dialogName))
                .ApplyFunnel("transaction")
                .Build());
        }

        private Task<CreateTransactionResult> CreateTransactionFactoryTask(TransactionSourceType transactionSourceType, PaymentType paymentType)
        {
            // The purchase is identified by product name, cost, payment page id, option id and
            // page attribute id from the cached option, with an empty array of extra parameters.
            return _paymentSystem.CreateTransaction(paymentType,
                _paymentOption.MobileProductName, _paymentOption.Cost,
                _paymentOption.PaymentPageId, _paymentOption.OptionId,
                _paymentOption.PageAttributeId, transactionSourceType,
                new KeyValuePair<string, string>[] { });
        }
    }
}
