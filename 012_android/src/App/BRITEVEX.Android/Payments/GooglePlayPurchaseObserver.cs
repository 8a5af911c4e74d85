/*
 * Turns Google Play billing callbacks into event-streaming analytics events, each tagged with the
 * flow label "main" or "recovery". Most callbacks first read the current payment from the shared
 * payment context. They take the recovery-flow payment when their recovery flag is set and the
 * main-flow payment otherwise, and they send nothing when that slot is null. Init and
 * purchase-list callbacks need no payment and always send. Every event goes through LogEvent,
 * which builds and sends it inside one try block, so a failure ends as a warning in the log
 * instead of an exception in the billing code.
 */
using System;
using EventStreaming;
using InAppPurchases;
using InAppPurchases.GooglePlay;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Android.Payments
{
    /// <summary>
    /// Holds no state besides the two injected references, so each event reflects whatever payment
    /// the context holds at the moment the callback fires.
    /// </summary>
    public class GooglePlayPurchaseObserver : IGooglePlayPurchaseObserver, IPurchaseObserver
    {
        /// <summary>
        /// Used only by LogEvent, to report events that could not be built or sent.
        /// </summary>
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(
            nameof(GooglePlayPurchaseObserver));

        private readonly IEventStreaming _eventStreaming;
        /// <summary>
        /// Read here but never written; the payment flow elsewhere fills and clears its main and
        /// recovery slots.
        /// </summary>
        private readonly PaymentContext<Payment<GooglePlayPurchase>, GooglePlayPurchase> _paymentContext;

        public GooglePlayPurchaseObserver(IEventStreaming eventStreaming,
            PaymentContext<Payment<GooglePlayPurchase>, GooglePlayPurchase> paymentContext)
        {
            _eventStreaming = eventStreaming;
            _paymentContext = paymentContext;
        }

        #region IGooglePlayPurchaseObserver Members

        public void OnInitStarted()
        {
            // Init events carry no payment data and are sent unconditionally.
            LogEvent(() => new InitStartedEvent());
        }

        public void OnInitCompleted()
        {
            LogEvent(() => new InitFinishedEvent());
        }

        public void OnInitFailed()
        {
            LogEvent(() => new InitFailedEvent());
        }

        public void OnGetPurchasesCompleted(string response, bool recovery)
        {
            // The recovery flag only picks the label; for example, recovery=true gives "recovery".
            // Purchase-list events do not touch the payment context, so they are sent even when no
            // payment is active.
            LogEvent(() => new GetPendingPurchasesResponseEvent(response, recovery ? "recovery" : "main"));
        }

        public void OnGetPurchasesFailed(string message, bool recovery)
        {
            LogEvent(() => new GetPendingPurchasesFailedEvent(message, recovery ? "recovery" : "main"));
        }

        public void OnLaunchStoreViewCompleted(string response)
        {
            // Store-view and purchase callbacks have no recovery flag and always use the main-flow
            // payment; with none set, the callback is dropped silently.
            Payment<GooglePlayPurchase> payment = _paymentContext.MainFlowPayment;
            if (payment != null)
            {
                // A payment without a transaction id is reported with an empty string rather than
                // null.
                LogEvent(() => new LaunchStoreViewResponseEvent(
                    payment.PaymentType.ToString(),
                    payment.ProductName,
                    payment.TransactionId ?? string.Empty,
                    response,
                    "main"));
            }
        }

        /// <summary>
        /// Mirrors OnLaunchStoreViewCompleted, but sends the failure message in place of the store
        /// response.
        /// </summary>
        public void OnLaunchStoreViewFailed(string message)
        {
            Payment<GooglePlayPurchase> payment = _paymentContext.MainFlowPayment;
            if (payment != null)
            {
                LogEvent(() => new LaunchStoreViewFailedEvent(
                    payment.PaymentType.ToString(),
                    payment.ProductName,
                    payment.TransactionId ?? string.Empty,
                    message,
                    "main"));
            }
        }

        /// <summary>
        /// Reports the raw store response for the main-flow purchase.
        /// </summary>
        public void OnPurchaseCompleted(string response)
        {
            Payment<GooglePlayPurchase> payment = _paymentContext.MainFlowPayment;
            if (payment != null)
            {
                LogEvent(() => new PurchaseResponseEvent(
                    payment.PaymentType.ToString(),
                    payment.ProductName,
                    payment.TransactionId ?? string.Empty,
                    response,
                    "main"));
            }
        }

        public void OnPurchaseCanceled(string response)
        {
            Payment<GooglePlayPurchase> payment = _paymentContext.MainFlowPayment;
            if (payment != null)
            {
                // The cancellation reason is fixed text, while response carries the raw store
                // reply.
                LogEvent(() => new PurchaseCancelledEvent(
                    payment.PaymentType.ToString(),
                    payment.ProductName,
                    payment.TransactionId ?? string.Empty,
                    response,
                    "The purchase is cancelled in Google Play.",
                    "main"));
            }
        }

        /// <summary>
        /// Sends both the raw response and the separate failure message.
        /// </summary>
        public void OnPurchaseFailed(string response, string message)
        {
            Payment<GooglePlayPurchase> payment = _paymentContext.MainFlowPayment;
            if (payment != null)
            {
                LogEvent(() => new PurchaseFailedEvent(
                    payment.PaymentType.ToString(),
                    payment.ProductName,
                    payment.TransactionId ?? string.Empty,
                    response,
                    message,
                    "main"));
            }
        }

        public void OnPurchaseConsumed(bool recovery)
        {
            // From here on, callbacks pick the recovery-flow payment when recovery is true and the
            // main-flow payment otherwise.
            Payment<GooglePlayPurchase> payment = recovery ?
                _paymentContext.RecoveryFlowPayment :
                _paymentContext.MainFlowPayment;

            if (payment != null)
            {
                // Empty defaults let the event still be sent when the payment has no Purchase
                // attached yet.
                string receipt = string.Empty;
                string signature = string.Empty;
                string orderId = string.Empty;

                if (payment.Purchase != null)
                {
                    // Only OrderId gets a null fallback; PurchaseData and PurchaseSignature are
                    // passed as they are.
                    receipt = payment.Purchase.PurchaseData;
                    signature = payment.Purchase.PurchaseSignature;
                    orderId = payment.Purchase.OrderId ?? string.Empty;
                }

                // TransactionStatus also falls back to an empty string when it is null.
                LogEvent(() => new ConsumeResponseEvent(
                    payment.PaymentType.ToString(),
                    payment.ProductName,
                    payment.TransactionId ?? string.Empty,
                    payment.TransactionStatus ?? string.Empty,
                    receipt,
                    signature,
                    recovery ? "recovery" : "main"));
            }
        }

        /// <summary>
        /// Same payment selection and receipt extraction as OnPurchaseConsumed, with the failure
        /// message added to the event.
        /// </summary>
        public void OnPurchaseConsumeFailed(string message, bool recovery)
        {
            Payment<GooglePlayPurchase> payment = recovery ?
                _paymentContext.RecoveryFlowPayment :
                _paymentContext.MainFlowPayment;

            if (payment != null)
            {
                string receipt = string.Empty;
                string signature = string.Empty;
                string orderId = string.Empty;

                if (payment.Purchase != null)
                {
                    receipt = payment.Purchase.PurchaseData;
                    signature = payment.Purchase.PurchaseSignature;
                    orderId = payment.Purchase.OrderId ?? string.Empty;
                }

                LogEvent(() => new ConsumeFailedEvent(
                    payment.PaymentType.ToString(),
                    payment.ProductName,
                    payment.TransactionId ?? string.Empty,
                    payment.TransactionStatus ?? string.Empty,
                    message,
                    receipt,
                    signature,
                    recovery ? "recovery" : "main"));
            }
        }

        /// <summary>
        /// The event type is chosen by the payment's stored VerifyStatus, not by anything in data,
        /// so the status must already be set when this callback fires.
        /// </summary>
        public void OnVerifyTransactionResponse(bool recovery, VerificationData data)
        {
            Payment<GooglePlayPurchase> payment = recovery ?
                _paymentContext.RecoveryFlowPayment :
                _paymentContext.MainFlowPayment;

            if (payment != null)
            {
                string receipt = string.Empty;
                string signature = string.Empty;
                string orderId = string.Empty;

                if (payment.Purchase != null)
                {
                    receipt = payment.Purchase.PurchaseData;
                    signature = payment.Purchase.PurchaseSignature;
                    orderId = payment.Purchase.OrderId ?? string.Empty;
                }

                // Any VerifyStatus other than Success produces the failed event.
                if (payment.VerifyStatus == VerifyStatus.Success)
                {
                    // The data fields are read inside the factory; a null data throws there,
                    // LogEvent catches it, and only a warning is logged.
                    LogEvent(() => new VerifyTransactionResponseEvent(
                        payment.PaymentType.ToString(),
                        payment.ProductName,
                        payment.TransactionId ?? string.Empty,
                        data.RequestUrl,
                        data.RequestParam,
                        data.Response,
                        data.ServerStatusCode,
                        data.Message,
                        data.ResponseStatus,
                        recovery ? "recovery" : "main",
                        receipt,
                        signature,
                        orderId));
                }
                else
                {
                    // Takes the same arguments as the success event, so the two differ only in
                    // event type.
                    LogEvent(() => new VerifyTransactionFailedEvent(
                        payment.PaymentType.ToString(),
                        payment.ProductName,
                        payment.TransactionId ?? string.Empty,
                        data.RequestUrl,
                        data.RequestParam,
                        data.Response,
                        data.ServerStatusCode,
                        data.Message,
                        data.ResponseStatus,
                        recovery ? "recovery" : "main",
                        receipt,
                        signature,
                        orderId));
                }
            }
        }

        /// <summary>
        /// A waiting status always produces one event, with no branch on VerifyStatus.
        /// </summary>
        public void OnGetTransactionStatusWaiting(bool recovery, VerificationData data)
        {
            Payment<GooglePlayPurchase> payment = recovery ?
                _paymentContext.RecoveryFlowPayment :
                _paymentContext.MainFlowPayment;

            if (payment != null)
            {
                string receipt = string.Empty;
                string signature = string.Empty;
                string orderId = string.Empty;

                if (payment.Purchase != null)
                {
                    receipt = payment.Purchase.PurchaseData;
                    signature = payment.Purchase.PurchaseSignature;
                    orderId = payment.Purchase.OrderId ?? string.Empty;
                }

                // Carries the same verification fields and receipt data as the verify events.
                LogEvent(() => new GetTranStatusWaitingEvent(payment.PaymentType.ToString(),
                    payment.ProductName,
                    payment.TransactionId ?? string.Empty,
                    data.RequestUrl,
                    data.RequestParam,
                    data.Response,
                    data.ServerStatusCode,
                    data.Message,
                    data.ResponseStatus,
                    recovery ? "recovery" : "main",
                    receipt,
                    signature,
                    orderId));
            }
        }

        /// <summary>
        /// Follows OnVerifyTransactionResponse, but for transaction-status polling: VerifyStatus
        /// again picks the response or failed event.
        /// </summary>
        public void OnGetTransactionStatusResponse(bool recovery, VerificationData data)
        {
            Payment<GooglePlayPurchase> payment = recovery ?
                _paymentContext.RecoveryFlowPayment :
                _paymentContext.MainFlowPayment;

            if (payment != null)
            {
                string receipt = string.Empty;
                string signature = string.Empty;
                string orderId = string.Empty;

                if (payment.Purchase != null)
                {
                    receipt = payment.Purchase.PurchaseData;
                    signature = payment.Purchase.PurchaseSignature;
                    orderId = payment.Purchase.OrderId ?? string.Empty;
                }

                if (payment.VerifyStatus == VerifyStatus.Success)
                {
                    LogEvent(() => new GetTranStatusResponseEvent(
                        payment.PaymentType.ToString(),
                        payment.ProductName,
                        payment.TransactionId ?? string.Empty,
                        data.RequestUrl,
                        data.RequestParam,
                        data.Response,
                        data.ServerStatusCode,
                        data.Message,
                        data.ResponseStatus,
                        recovery ? "recovery" : "main",
                        receipt,
                        signature,
                        orderId));
                }
                else
                {
                    // Reached for every VerifyStatus value other than Success.
                    LogEvent(() => new GetTranStatusFailedEvent(
                        payment.PaymentType.ToString(),
                        payment.ProductName,
                        payment.TransactionId ?? string.Empty,
                        data.RequestUrl,
                        data.RequestParam,
                        data.Response,
                        data.ServerStatusCode,
                        data.Message,
                        data.ResponseStatus,
                        recovery ? "recovery" : "main",
                        receipt,
                        signature,
                        orderId));
                }
            }
        }

        #endregion

        /// <summary>
        /// Takes a factory rather than a built event, so exceptions thrown while building the event
        /// (such as a null argument dereferenced in the lambda) and those thrown by SendEvent are
        /// both caught here. The event is then lost, and the caller never sees the error.
        /// </summary>
        private void LogEvent(Func<ESEventBase> factory)
        {
            try
            {
                ESEventBase eventObj = factory();
                _eventStreaming.SendEvent(eventObj);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace.
                Log.Warn($"Send ES event failed: {ex.Message}");
            }
        }
    }
}
