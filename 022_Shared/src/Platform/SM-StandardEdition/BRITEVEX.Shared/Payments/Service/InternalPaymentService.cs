/*
 * Runs an in-app purchase that is paid from an internal currency balance instead of a store.
 * BuyInternal builds a Payment wrapping an InternalPurchase, whose purchase type comes from the
 * device's payment method through GetPurchaseType. It then passes the payment to the injected
 * verifier through Verify, which turns any exception into an unverified payment. A verified
 * payment is marked Purchased. Any other outcome goes to HandlePurchaseFail, which marks it
 * Failed, picks an error text, logs it and publishes one event-bus message naming the cause.
 */
using System.Threading.Tasks;
using InAppPurchases;
using Evtero;
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Payments.API.Model;
using SM.Segmentation.API;
using BRITEVEX.TextResources;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.SecondCurrency.API;
using DeviceInfo = BRITEVEX.Shared.Common.IDeviceInfo;
using PaymentMethods = BRITEVEX.Shared.Payments.Model.PaymentMethods;

namespace BRITEVEX.Shared.Payments.Service
{
    using Dev = Evtero.Dev;

    public class InternalPaymentService
    {
        private readonly IPaymentVerifier<InternalPurchase, PaymentExtra> _paymentVerifier;
        private readonly IDeviceInfo _deviceInfo;
        private readonly ISecondCurrencyBalanceService _balanceService;
        private readonly IFeatureProvider _featureProvider;
        private readonly IEventBusPublisher _eventBusPublisher;

        public InternalPaymentService(IPaymentVerifier<InternalPurchase, PaymentExtra> paymentVerifier,
            IDeviceInfo deviceInfo, ISecondCurrencyBalanceService balanceService, IFeatureProvider featureProvider, IEventBusPublisher eventBusPublisher)
        {
            _paymentVerifier = paymentVerifier;
            _deviceInfo = deviceInfo;
            _balanceService = balanceService;
            _featureProvider = featureProvider;
            _eventBusPublisher = eventBusPublisher;
        }

        /// <summary>
        /// The returned payment carries the outcome: Purchase.Status is Purchased or Failed, with
        /// ErrorDescription set on failure. Cost is used only to explain a failure and is never
        /// charged here.
        /// </summary>
        public async Task<IPayment<PaymentExtra>> BuyInternal(string productName, PaymentExtra extra, double cost)
        {
            var payment = new Payment<InternalPurchase, PaymentExtra>(productName, extra);
            payment.Purchase = new InternalPurchase
            {
                ProductName = productName,
                InternalPurchaseType = GetPurchaseType()
            };

            // Verify never throws, so the status check below always runs, even when the verifier
            // itself fails.
            await Verify(payment);

            // Any status other than Verified counts as a failure, whether the verifier reported it
            // or the catch in Verify set UnVerified.
            if (payment.VerifyStatus == VerifyStatus.Verified)
            {
                payment.Purchase.Status = PurchaseStatus.Purchased;
            }
            else
            {
                HandlePurchaseFail(payment, cost);
            }

            return payment;
        }

        /// <summary>
        /// Causes are checked in a fixed order and the first match wins: low balance, then disabled
        /// feature, then a generic transaction failure. Any ErrorDescription set earlier in Verify
        /// is overwritten.
        /// </summary>
        private void HandlePurchaseFail(Payment<InternalPurchase, PaymentExtra> payment, double cost)
        {
            payment.Purchase.Status = PurchaseStatus.Failed;
            // The balance check comes first, so a short balance is reported even when the feature
            // is also off. Example: a balance of 40 against a cost of 50 gives the low-balance
            // text and event; a balance of 50 does not, since the test is strictly less than.
            if (_balanceService.GetCurrencyBalance(CurrencyId.SlotoBucks) < cost)
            {
                payment.ErrorDescription = AppResources.Sloto_Bucks_Purchase_Error_Low_Balance;
                Dev.Log.Error($"Failed to verify purchase [ProductName = '{payment.ProductName}'] due to low balance.");
                _eventBusPublisher.PublishSimple("SM.SlotoBucks", "SlotoBucksPaymentErrorLowBalance");
                return;
            }
            if (!_featureProvider.IsFeatureIdEnabled(GameFeatureString.SlotoBucks))
            {
                payment.ErrorDescription = AppResources.Sloto_Bucks_Balance_Not_Decreased;
                Dev.Log.Error($"Failed to verify purchase [ProductName = '{payment.ProductName}'] due to disabled feature.");
                _eventBusPublisher.PublishSimple("SM.SlotoBucks", "SlotoBucksPaymentErrorFeatureDisabled");
                return;
            }

            // Reached when the balance covers the cost and the feature is enabled, so the verifier
            // itself rejected or failed the transaction.
            payment.ErrorDescription = AppResources.Sloto_Bucks_Balance_Not_Decreased;
            Dev.Log.Error($"Failed to verify purchase [ProductName = '{payment.ProductName}'].");
            _eventBusPublisher.PublishSimple("SM.SlotoBucks", "SlotoBucksPaymentErrorTransactionFailed");
        }

        private async Task Verify(Payment<InternalPurchase, PaymentExtra> payment)
        {
            try
            {
                await _paymentVerifier.Verify(payment);
            }
            catch (System.Exception ex)
            {
                Dev.Log.Error($"Failed to verify purchase [ProductName = '{payment.ProductName}'].", ex);
                payment.VerifyStatus = VerifyStatus.UnVerified;
                payment.Error = PaymentError.InternalError;

                payment.ErrorDescription = AppResources.Sloto_Bucks_Balance_Not_Decreased;
            }
        }

        /// <summary>
        /// Default and WindowsPhoneStore both map to Windows. Any payment method not listed here
        /// yields Unknown rather than throwing.
        /// </summary>
        private InAppPurchases.PurchaseType GetPurchaseType()
        {
            switch (_deviceInfo.PaymentMethod)
            {
                case PaymentMethods.Default:
                    return InAppPurchases.PurchaseType.Windows;
                case PaymentMethods.AppStore:
                    return InAppPurchases.PurchaseType.Apple;
                case PaymentMethods.GooglePlayMarket:
                    return InAppPurchases.PurchaseType.Android;
                case PaymentMethods.AmazonAppStore:
                    return InAppPurchases.PurchaseType.Amazon;
                case PaymentMethods.WindowsPhoneStore:
                    return InAppPurchases.PurchaseType.Windows;
                default:
                    return InAppPurchases.PurchaseType.Unknown;
            }
        }
    }
}
