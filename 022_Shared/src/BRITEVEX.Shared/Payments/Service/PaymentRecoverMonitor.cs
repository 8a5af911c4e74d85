/*
 * Keeps a stored list of recovered purchases that still await handling, and reports every recovery
 * outcome to analytics and the log. The constructor subscribes to the payment service's two
 * recovery events and loads the pending list from key-value storage under "PaymentRecoverInfos". A
 * successful recovery is appended, saved and raised again through PurchaseRecovered. A consumer
 * then passes the record to Handle, which reports it, removes it and saves the shorter list.
 * Failed recoveries are only logged and never stored. Dispose detaches both handlers, so it must
 * run before the service outlives this monitor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using XLog;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Payments.Service
{
    public class PaymentRecoverMonitor : IDisposable
    {
        private const LogCategory BaseCategory =
            LogCategory.Payments | LogCategory.Event;

        private static readonly Logger Log =
            LogManager.Default.GetLogger("PaymentRecoverMonitor");

        /// <summary>
        /// Starts with an empty delegate so raising the event with no subscribers does not throw.
        /// </summary>
        public event Action<PaymentRecoverInfo> PurchaseRecovered = delegate{ };

        private readonly IPaymentService                _paymentService;
        private readonly IKeyValueStorage               _keyValueStorage;
        private readonly RenvatraAnalytics            _analytics;
        /// <summary>
        /// Mirrors the stored array: every Add or Remove is followed by a Put of the whole list
        /// under the same key.
        /// </summary>
        private readonly List<PaymentRecoverInfo>       _paymentRecoverInfos;

        public PaymentRecoverMonitor(IPaymentService paymentService,
                                     IKeyValueStorage keyValueStorage,
                                     RenvatraAnalytics analytics)
        {
            _paymentService         = paymentService;
            _keyValueStorage        = keyValueStorage;
            _analytics              = analytics;

            _paymentService.PurchaseRecovered       += OnPaymentServicePurchaseRecovered;
            _paymentService.PurchaseRecoverFailed   += OnPaymentServicePurchaseRecoverFailed;

            // An empty array is the default when nothing is stored yet; copying it into a new List
            // lets the monitor grow and shrink its own collection.
            var values = _keyValueStorage.Get("PaymentRecoverInfos", new PaymentRecoverInfo[0]);
            _paymentRecoverInfos = new List<PaymentRecoverInfo>(values);
        }

        /// <summary>
        /// Exposes the live list, and Handle removes from that same list. A caller that loops over
        /// it and calls Handle inside the loop must iterate a copy, or the enumerator throws.
        /// </summary>
        public IReadOnlyCollection<PaymentRecoverInfo> PaymentRecoverInfos => _paymentRecoverInfos;

        public void Handle(PaymentRecoverInfo paymentRecoverInfo)
        {
            var payment             = paymentRecoverInfo.Payment;
            var status              = paymentRecoverInfo.Status;
            // An id with no matching enum member still casts, and it prints as its number in the
            // event names below.
            var paymentPageType     = (PaymentPageType) status.paymentPageTypeId;

            // Missing ticket or status strings are reported as "(null)". Cost is always sent with
            // two decimals in invariant culture, so 4.5 becomes "4.50" on any device locale.
            _analytics.LogEvent(() => new PaymentRecoveredEvent(
                paymentPageType,
                payment.ProductName,
                status.transactionTicket ?? "(null)",
                status.cost.ToString("F2", CultureInfo.InvariantCulture),
                status.status ?? "(null)")
            );

            Log.Trace(LogCategory.Payments, $"Payment/{paymentPageType}/RECOVERED: {payment}");

            // The numeric value is the rounded cost. Math.Round rounds halves to even, so 4.99
            // gives 5 and 2.5 gives 2.
            _analytics.LogEvent(
                $"Payment/{paymentPageType}/RECOVERED",
                $"{payment.ProductName}/{status.cost.ToString("F2", CultureInfo.InvariantCulture)}",
                "",
                (int)Math.Round(status.cost));

            _analytics.SendTransaction(payment, paymentPageType.ToString(), status.cost);

            // Removal happens only after all reporting calls return. If one of them throws, the
            // record stays in the list and in storage. Remove matches by reference, so only the
            // exact instance from this list is dropped; any other instance leaves the list
            // unchanged, and the list is saved anyway.
            _paymentRecoverInfos.Remove(paymentRecoverInfo);

            _keyValueStorage.Put("PaymentRecoverInfos", _paymentRecoverInfos.ToArray());
        }

        public void Dispose()
        {
            _paymentService.PurchaseRecovered   -= OnPaymentServicePurchaseRecovered;
            _paymentService.PurchaseRecoverFailed -= OnPaymentServicePurchaseRecoverFailed;
        }

        /// <summary>
        /// The record is saved before subscribers are notified, so a subscriber that calls Handle
        /// at once still leaves storage consistent without the record.
        /// </summary>
        private void OnPaymentServicePurchaseRecovered(IPayment payment, TransactionStatusResponse status)
        {
            var paymentRecoverInfo = new PaymentRecoverInfo
            {
                Payment         = payment,
                Status          = status
            };

            _paymentRecoverInfos.Add(paymentRecoverInfo);

            _keyValueStorage.Put("PaymentRecoverInfos", _paymentRecoverInfos.ToArray());

            PurchaseRecovered(paymentRecoverInfo);
        }

        private void OnPaymentServicePurchaseRecoverFailed(IPayment payment, TransactionStatusResponse status)
        {
            // With a status, each failure is reported twice, as RECOVERY-FAILED and as LOST, in
            // both the string form and the typed form, using the status's page type and cost.
            if (status != null)
            {
                var paymentPageType = (PaymentPageType) status.paymentPageTypeId;
                Log.Error(BaseCategory, $"Payment/{paymentPageType}/RECOVERY-FAILED: {payment}");

                _analytics.LogEvent(
                    $"Payment/{paymentPageType}/RECOVERY-FAILED",
                    $"{payment.ProductName}/{status.cost.ToString("F2", CultureInfo.InvariantCulture)}",
                    payment.TransactionStatus,
                    (int)Math.Round(status.cost));

                _analytics.LogEvent(() => new PaymentRecoveryFailedEvent(
                    paymentPageType,
                    payment.ProductName,
                    status.transactionTicket ?? "(null)",
                    status.cost.ToString("F2", CultureInfo.InvariantCulture),
                    payment.TransactionStatus)
                );

                _analytics.LogEvent(
                    $"Payment/{paymentPageType}/LOST",
                    $"{payment.ProductName}/{status.cost.ToString("F2", CultureInfo.InvariantCulture)}",
                    payment.TransactionStatus,
                    (int)Math.Round(status.cost));

                _analytics.LogEvent(() => new PaymentRecoveryLostEvent(
                    paymentPageType,
                    payment.ProductName,
                    status.transactionTicket ?? "(null)",
                    status.cost.ToString("F2", CultureInfo.InvariantCulture),
                    payment.TransactionStatus)
                );
            }
            else
            {
                // Without a status there is no page type or cost, so the payment's Error text and
                // the "(unknown)" placeholder are used instead.
                Log.Error(BaseCategory, $"Payment/RECOVERY-FAILED: {payment}");

                _analytics.LogEvent(
                    $"Payment/RECOVERY-FAILED",
                    $"{payment.ProductName}",
                    $"{payment.Error}");

                _analytics.LogEvent(() => new PaymentRecoveryFailedEvent(
                    "(unknown)",
                    payment.ProductName,
                    "(null)",
                    string.Empty,
                    string.Empty
                ));

                _analytics.LogEvent(
                    $"Payment/RECOVERY-LOST",
                    $"{payment.ProductName}",
                    $"{payment.Error}");

                _analytics.LogEvent(() => new PaymentRecoveryLostEvent(
                    "(unknown)",
                    payment.ProductName,
                    "(null)",
                    string.Empty,
                    string.Empty
                ));
            }
        }
    }
}
