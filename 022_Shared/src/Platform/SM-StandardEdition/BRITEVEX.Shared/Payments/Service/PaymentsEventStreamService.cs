/*
 * Sends analytics events for the responses to transaction update and transaction status requests.
 * Both methods send the same fields from the payment and its extra data and differ only in which
 * event is built. The flags are sent as the strings "1" and "0".
 */
using EventStreaming;
using InAppPurchases;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Shared.Payments.Service
{
    public class PaymentsEventStreamService
    {
        private readonly RenvatraAnalytics _analytics;

        public PaymentsEventStreamService(RenvatraAnalytics analytics)
        {
            _analytics = analytics;
        }

        /// <summary>
        /// The last argument is "1" when a status response is attached to the extra and "0" when it
        /// is null, so a missing response is recorded and does not throw. The recovery flag maps
        /// true to "1".
        /// </summary>
        public void SendUpdateTransactionEvent(IPayment<PaymentExtra> payment, string apiVersion, bool isRecovery)
        {
            _analytics.LogEvent(ES.UpdateTransactionResponseEvent(
                apiVersion,
                payment.Extra.PaymentType.ToString(),
                payment.ProductName,
                payment.Extra.TransactionId,
                payment.Extra.TransactionStatus,
                isRecovery ? "1" : "0",
                payment.Extra.TransactionStatusResponse == null ? "0" : "1"));
        }

        /// <summary>
        /// Mirrors SendUpdateTransactionEvent field for field, so a change to one event's fields
        /// should be applied to both methods to keep the two events comparable.
        /// </summary>
        public void SendGetTransactionStatusEvent(IPayment<PaymentExtra> payment, string apiVersion, bool isRecovery)
        {
            _analytics.LogEvent(ES.GetTransactionStatusResponseEvent(
                apiVersion,
                payment.Extra.PaymentType.ToString(),
                payment.ProductName,
                payment.Extra.TransactionId,
                payment.Extra.TransactionStatus,
                isRecovery ? "1" : "0",
                payment.Extra.TransactionStatusResponse == null ? "0" : "1"));
        }
    }
}
