/*
 * Runs a single in-app purchase through a fixed sequence and reports how it ended. First comes a
 * server-side disable switch, then a client capability check, then the caller's transaction
 * creation, then the store purchase through IPaymentService, and finally a branch on purchase
 * status and verification status. Every exit, apart from a failed transaction creation, logs a
 * string-keyed analytics event and a typed event. The completed path also reports to AdWords and
 * adx and sets is_payer on the shared session's user info. The transaction id must exist before
 * the payment is created, because it is stamped onto the payment.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using SYDENOR.Common;
using InAppPurchases;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.AdWords;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.Payments.Service
{
    public class PaymentFlow
    {
        /// <summary>
        /// Every log call here uses this category; the STARTED trace also ORs in the Network and
        /// Api flags.
        /// </summary>
        private const LogCategory BaseCategory = LogCategory.Payments;

        private static readonly Logger Log = LogManager.Default.GetLogger("PaymentFlow");

        private readonly IPaymentService _paymentService;

        private readonly PaymentSettings _paymentSettings;

        private readonly GameSession _gameSession;

        private readonly RenvatraAnalytics _analytics;

        private readonly IAdx _adx;

        private readonly AdWordsTracker _adWords;

        public PaymentFlow(IPaymentService paymentService, PaymentSettings paymentSettings, GameSession gameSession, 
            RenvatraAnalytics analytics, IAdx adx, AdWordsTracker adWords)
        {
            this._paymentService = paymentService;
            this._paymentSettings = paymentSettings;
            this._gameSession = gameSession;
            this._analytics = analytics;
            this._adx = adx;
            this._adWords = adWords;
        }

        /// <summary>
        /// Both gate checks run before createTransaction, so a disabled or restricted payment never
        /// creates a transaction. Cost appears in two forms: "F2" with invariant culture for text,
        /// and Math.Round for the integer value. For example, 4.99 gives "4.99" and 5, while 2.5
        /// gives "2.50" and 2, because the default rounding is to even.
        /// </summary>
        public async Task<PaymentFlowResult> Buy(PaymentType paymentType, string mobileProductName, double cost,
            Func<Task<CreateTransactionResult>> createTransaction)
        {
            // The result is filled in as the flow advances, so on an early exit
            // CreateTransactionResult and Payment are still unset.
            var result = new PaymentFlowResult();

            // The server-side switch is checked before the client capability, so when both apply
            // the status is RestrictedByServer.
            if (_paymentSettings.IsDisabled)
            {
                // Payment disabled
                Log.Warn(BaseCategory, $"Payment/{paymentType}/DISABLED: ProductName = {mobileProductName}");
                _analytics.LogEvent($"Payment/{paymentType}/DISABLED", $"{mobileProductName}/{cost.ToString("F2", CultureInfo.InvariantCulture)}", "(empty)",
                    (int)Math.Round(cost));
                _analytics.LogEvent(() => new PaymentDisabledEvent(paymentType, mobileProductName, cost.ToString("F2", CultureInfo.InvariantCulture)));
                result.Status = PaymentFlowStatus.RestrictedByServer;
                return result;
            }

            if (!_paymentService.CanMakePayments)
            {
                // Payment restricted
                Log.Error(BaseCategory, $"Payment/{paymentType}/RESTRICTED: ProductName = {mobileProductName}");
                _analytics.LogEvent($"Payment/{paymentType}/RESTRICTED", $"{mobileProductName}/{cost.ToString("F2", CultureInfo.InvariantCulture)}", "(empty)",
                    (int)Math.Round(cost));
                _analytics.LogEvent(() => new PaymentRestrictedEvent(paymentType, mobileProductName, cost.ToString("F2", CultureInfo.InvariantCulture)));
                result.Status = PaymentFlowStatus.RestrictedByClient;
                return result;
            }

            Log.Trace(BaseCategory|LogCategory.Network|LogCategory.Api, $"Payment/{paymentType}/STARTED: ProductName = {mobileProductName}");
            _analytics.LogEvent($"Payment/{paymentType}/STARTED", $"{mobileProductName}/{cost.ToString("F2", CultureInfo.InvariantCulture)}", "(empty)",
                (int)Math.Round(cost));
            _analytics.LogEvent(() => new PaymentStartedEvent(paymentType, mobileProductName, cost.ToString("F2", CultureInfo.InvariantCulture)));

            // The delegate must return a non-null result, because its TransactionId is read
            // immediately.
            result.CreateTransactionResult = await createTransaction();
            String transactionId = result.CreateTransactionResult.TransactionId;
            // A null or empty id ends the flow with CreateTransactionFailed, and no failure
            // analytics event is sent.
            if (String.IsNullOrEmpty(transactionId))
            {
                result.Status = PaymentFlowStatus.CreateTransactionFailed;
                return result;
            }

            _analytics.LogEvent(() => new TransactionCreatedEvent(transactionId));

            // Purchase
            IPayment payment = _paymentService.CreatePayment(mobileProductName);
            payment.PaymentType = paymentType;
            payment.TransactionId = transactionId;
            // The user id comes from the current game session, so a session must already be
            // established.
            payment.UserId = _gameSession.Session.UserId;
            // After this await, the outcome is read only from the payment's Purchase,
            // VerifyStatus, Error and TransactionStatus.
            await _paymentService.Buy(payment);
            result.Payment = payment;
            // A null Purchase means the store gave no purchase result, so Purchase.Error cannot be
            // read and the typed event gets "(null)" in its place.
            if (payment.Purchase == null)
            {
                // Failed
                Log.Error(BaseCategory, $"Payment/{paymentType}/PURCHASE_FAILED: {payment}");
                _analytics.LogEvent($"Payment/{paymentType}/PURCHASE_FAILED", $"{mobileProductName}/{cost.ToString("F2", CultureInfo.InvariantCulture)}", payment.Error.ToString(), (int)Math.Round(cost));
                _analytics.LogEvent(() => new PaymentPurchaseFailedEvent(paymentType, mobileProductName, transactionId, cost.ToString("F2", CultureInfo.InvariantCulture), payment.Error.ToString(), "(null)"));
                result.Status = PaymentFlowStatus.Failed;
                return result;
            }

            // A purchase with status Ok is not enough on its own; the flow reaches Completed only
            // when VerifyStatus is also Ok.
            if (payment.Purchase.Status == PurchaseStatus.Ok)
            {
                // Success
                if (payment.VerifyStatus == VerifyStatus.Ok)
                {
                    Log.Trace(BaseCategory, $"Payment/{paymentType}/SUCCESS: {payment}");
                    _analytics.LogEvent($"Payment/{paymentType}/SUCCESS", $"{mobileProductName}/{cost.ToString("F2", CultureInfo.InvariantCulture)}", "(empty)",
                        (int)Math.Round(cost));
                    _analytics.SendTransaction(payment, paymentType.ToString(), cost);
                    _analytics.LogEvent(() => new PaymentSuccessEvent(paymentType, mobileProductName, transactionId, cost.ToString("F2", CultureInfo.InvariantCulture)));
                    _analytics.LogEvent(() => new ProviderBuyDialogUserActionCompletedEvent());
                    _adWords.TrackPayment(cost);
                    // is_payer is set before the first_time_deposit await, so any later check on
                    // the same user info sees true and skips that event.
                    if (!_gameSession.UserInfo.is_payer)
                    {
                        _gameSession.UserInfo.is_payer = true;
                        await _adx.SendEvent("first_time_deposit", cost.ToString("F2", CultureInfo.InvariantCulture));
                    }
                    // "sale" is sent on every completed purchase, after "first_time_deposit" when
                    // that one applies.
                    await _adx.SendEvent("sale", cost.ToString("F2", CultureInfo.InvariantCulture));
                    result.Status = PaymentFlowStatus.Completed;
                }
                else
                {
                    // Every verify status other than Ok lands here, and the flow ends as Failed
                    // whatever that status is.
                    Log.Error(BaseCategory, $"Payment/{paymentType}/VERIFY_FAILED: {payment}");
                    _analytics.LogEvent($"Payment/{paymentType}/VERIFY_FAILED", $"{mobileProductName}/{cost.ToString("F2", CultureInfo.InvariantCulture)}",
                        $"{payment.Error.ToString()}|{payment.Purchase.Error.ToString()}|{payment.VerifyStatus.ToString()}", (int)Math.Round(cost));
                    _analytics.LogEvent(() => new PaymentVerifyFailedEvent(paymentType, mobileProductName, transactionId, cost.ToString("F2", CultureInfo.InvariantCulture), payment.Error.ToString(), payment.Purchase.Error.ToString(), payment.VerifyStatus.ToString(), payment.TransactionStatus ?? "(null)", payment.ToString()));
                    // Lost
                    if (payment.VerifyStatus == VerifyStatus.VerificationFailed)
                    {
                        Log.Error(BaseCategory, $"Payment/{paymentType}/LOST: {payment}");
                        _analytics.LogEvent($"Payment/{paymentType}/LOST", $"{mobileProductName}/{cost.ToString("F2", CultureInfo.InvariantCulture)}",
                            $"{payment.Error.ToString()}|{payment.Purchase.Error.ToString()}|{payment.VerifyStatus.ToString()}", (int)Math.Round(cost));
                        _analytics.LogEvent(() => new PaymentLostEvent(paymentType, mobileProductName, transactionId, cost.ToString("F2", CultureInfo.InvariantCulture), payment.Error.ToString(), payment.Purchase.Error.ToString(), payment.VerifyStatus.ToString(), payment.TransactionStatus ?? "(null)", payment.ToString()));
                        await _adx.SendEvent("invalid_sale", cost.ToString("F2", CultureInfo.InvariantCulture));
                    }
                    // NeedRepeat still records the cost with AdWords, even though the status is
                    // Failed.
                    if (payment.VerifyStatus == VerifyStatus.NeedRepeat)
                        _adWords.TrackPayment(cost);
                    result.Status = PaymentFlowStatus.Failed;
                }
            }
            else if (payment.Purchase.Status == PurchaseStatus.Cancelled)
            {
                // Cancelled
                Log.Trace(BaseCategory, $"Payment/{paymentType}/CANCELED: {payment}");
                _analytics.LogEvent($"Payment/{paymentType}/CANCELED", $"{mobileProductName}/{cost.ToString("F2", CultureInfo.InvariantCulture)}", "(empty)",
                    (int)Math.Round(cost));
                _analytics.LogEvent(() => new PaymentCanceledEvent(paymentType, mobileProductName, transactionId, cost.ToString("F2", CultureInfo.InvariantCulture)));
                _analytics.LogEvent(() => new ProviderBuyDialogUserActionCanceledEvent());
                result.Status = PaymentFlowStatus.Canceled;
            }
            else
            {
                // This branch covers every purchase status other than Ok and Cancelled. Unlike the
                // null-purchase path, the typed event here receives Purchase.Error and omits the
                // trailing "(null)" argument.
                Log.Error(BaseCategory, $"Payment/{paymentType}/PURCHASE_FAILED: {payment}");
                _analytics.LogEvent($"Payment/{paymentType}/PURCHASE_FAILED", $"{mobileProductName}/{cost.ToString("F2", CultureInfo.InvariantCulture)}",
                    $"{payment.Error.ToString()}|{payment.Purchase.Error.ToString()}|{payment.VerifyStatus.ToString()}", (int)Math.Round(cost));
                _analytics.LogEvent(() => new PaymentPurchaseFailedEvent(paymentType, mobileProductName, transactionId, cost.ToString("F2", CultureInfo.InvariantCulture), payment.Error.ToString(), payment.Purchase.Error.ToString()));
                result.Status = PaymentFlowStatus.Failed;
            }
            return result;
        }
    }
}
