/*
 * Verifies a store purchase against a payment service and records the outcome on the payment: its
 * verify status, warning, error text and transaction fields. Verify picks the V3 or V2 path from a
 * feature flag. Each path sends an update-transaction request and builds a status model from the
 * reply. While the status is IN_PROCESS, it polls the status endpoint with a delay until the
 * status settles or the retry budget runs out. ProcessTransactionStatus maps the final status
 * string to Verified, NeedRetry or Unrecoverable and may adjust the balance. The retry handlers
 * keep first-seen tick timestamps on the payment extra, so repeated calls turn NeedRetry into
 * Unrecoverable once a configured timeout has passed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using ApiCommunication.Network;
using BRITEVEX.Shared.API;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API;
using BRITEVEX.Payments.API.Model.TransactionStatus;
using InAppPurchases;
using Core;
using SYDENOR.Common.Logging;
using BRITEVEX.Contracts.Balance;
using SM.Segmentation.API;
using BRITEVEX.Shared.Payments.Model;
using SYDENOR.Common.Utils;
using EventBus;
using BRITEVEX.Payments.API.Model.TransactionStatus.V3;
using PaymentMethod = BRITEVEX.Payments.API.Model.PaymentMethod;

namespace BRITEVEX.Shared.Payments.Service
{
    /// <summary>
    /// Generic over the purchase type. Verify, VerifyV3 and GetStoreSpecificParams are virtual, so
    /// a subclass can replace the whole V3 flow or the parameters sent to the service.
    /// </summary>
    public class PaymentVerifier<TPurchase> : IPaymentVerifier<TPurchase, PaymentExtra>
        where TPurchase : Purchase
    {
        private readonly IPaymentServiceApi _api;
        private readonly IPaymentMethodProvider _paymentMethodProvider;
        /// <summary>
        /// Local balance that the balance-actualizing methods write through SetRealBalanceSilent.
        /// </summary>
        private readonly IBalance _balance;
        /// <summary>
        /// Supplies HttpTimeout, InProcessRetryCount, InProcessRetryTimeout,
        /// PaymentUnrecoverableTimeout and PaymentNeedRetryTimeout, which bound every network wait
        /// and retry decision in this class.
        /// </summary>
        private readonly PaymentSettings _settings;
        /// <summary>
        /// Receives the in-process and completion callbacks. It is called after the payment fields
        /// have been updated, so it sees the latest status.
        /// </summary>
        private readonly IVerifyPurchaseObserver<TPurchase, PaymentExtra> _verifyPurchaseObserver;
        private readonly TransactionStatusModelBuilder _transactionStatusModelBuilder;
        private readonly PaymentsEventStreamService _eventStreamService;
        private readonly IEventBusService _eventBusService;
        /// <summary>
        /// The PaymentsV3 flag is read separately in Verify and in ActualizeBalance, so both places
        /// decide independently which version to use.
        /// </summary>
        private readonly IFeatureProvider _featureProvider;
        /// <summary>
        /// Used only for ALREADY_PROVIDED, to fetch the balance from the server instead of
        /// computing it locally.
        /// </summary>
        private readonly IBalanceProvider _balanceProvider;
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentVerifier");

        public PaymentVerifier(
            IPaymentServiceApi api,
            IPaymentMethodProvider paymentMethodProvider,
            IBalance balance,
            PaymentSettings settings,
            IVerifyPurchaseObserver<TPurchase, PaymentExtra> verifyPurchaseObserver,
            TransactionStatusModelBuilder transactionStatusModelBuilder,
            PaymentsEventStreamService eventStreamService,
            IEventBusService eventBusService,
            IFeatureProvider featureProvider, 
            IBalanceProvider balanceProvider)
        {
            this._api = api;
            this._paymentMethodProvider = paymentMethodProvider;
            this._balance = balance;
            this._settings = settings;
            this._transactionStatusModelBuilder = transactionStatusModelBuilder;
            this._verifyPurchaseObserver = verifyPurchaseObserver;
            this._eventStreamService = eventStreamService;
            this._eventBusService = eventBusService;
            this._featureProvider = featureProvider;
            this._balanceProvider = balanceProvider;
        }

        #region Public API

        /// <summary>
        /// The flag is checked on every call, so one verifier instance can switch between the V2
        /// and V3 flows between payments.
        /// </summary>
        public virtual Task Verify(Payment<TPurchase, PaymentExtra> payment)
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.PaymentsV3))
            {
                return VerifyV3(payment);
            }
            return VerifyV2(payment);
        }

        #endregion

        #region v2

        /// <summary>
        /// The payment is passed by reference and changed in place. After this completes,
        /// VerifyStatus, TransactionStatus and TransactionStatusResponse hold the outcome, and
        /// OnUpdateTransactionCompleted fires on every path.
        /// </summary>
        private async Task VerifyV2(Payment<TPurchase, PaymentExtra> payment)
        {
            Log.Info(LogCategory.Payments, "VerifyV2 Flow");

            IDictionary<string, string> storeSpecificParams = GetStoreSpecificParams(payment);
            PaymentMethod paymentMethod = this._paymentMethodProvider.GetPaymentMethod(payment.PurchaseType);

            // The request is awaited first. Reading the result happens inside the try below, so
            // only AppException from reading or building turns into the "(null)" path; any other
            // exception propagates to the caller.
            var http = await _api
                .UpdateTransaction(payment.Extra.TransactionId, paymentMethod, storeSpecificParams,
                    payment.IsRecovery, this._settings.HttpTimeout)
                .ConfigureAwait(continueOnCapturedContext: false);

            ITransactionStatusModel model;
            try
            {
                var response = http.GetResult().Data;
                model = _transactionStatusModelBuilder.Build(response);
                payment.Extra.TransactionStatus = model.Status;
                payment.Extra.TransactionStatusResponse = model;
                // In recovery, the server's ticket replaces the local transaction id. Polling in
                // CheckTransactionForCompletionV2 reads payment.Extra.TransactionId, so later
                // status requests use the new ticket.
                if (payment.IsRecovery && !string.IsNullOrEmpty(model.TransactionTicket))
                    payment.Extra.TransactionId = model.TransactionTicket;
            }
            catch (AppException exception)
            {
                Log.Error(LogCategory.Payments, "Cant build ITransactionStatusModel", exception);
                // Clearing both fields prevents a stale model from an earlier attempt from staying
                // on the payment.
                model = null;
                payment.Extra.TransactionStatusResponse = null;
                payment.Extra.TransactionStatus = "(null)";
            }

            // Sent after the status fields are written, so the event is emitted on both the
            // success and the failure path.
            _eventStreamService.SendUpdateTransactionEvent(payment, PaymentApiVersion.V2, payment.IsRecovery);
            var verifiedInfo = new VerifyPurchaseInfo(http);
            // With no model there is no status to map. The need-retry timer decides between
            // NeedRetry and Unrecoverable, and ProcessTransactionStatus is skipped.
            if (model == null)
            {
                payment.ErrorDescription = "response is (null)";
                HandleNeedRetry(payment);
                this._verifyPurchaseObserver.OnUpdateTransactionCompleted(payment, verifiedInfo);
                return;
            }

            // IN_PROCESS is the only status that triggers polling. The final
            // OnUpdateTransactionCompleted below fires only after polling has finished.
            if (model.Status == "IN_PROCESS")
            {
                this._verifyPurchaseObserver.OnGetTransactionStatusInProcess(payment, verifiedInfo);
                await CheckTransactionForCompletionV2(payment);
            }
            else
            {
                await ProcessTransactionStatus(model, payment);
            }

            this._verifyPurchaseObserver.OnUpdateTransactionCompleted(payment, verifiedInfo);
        }

        /// <summary>
        /// Makes at most InProcessRetryCount status requests. If that count is zero or negative,
        /// the loop never runs and VerifyStatus is not set here. Example with a count of 3:
        /// attempts 0 and 1 that return IN_PROCESS each wait InProcessRetryTimeout. A third
        /// IN_PROCESS goes to ProcessTransactionStatus, which marks the payment NeedRetry. That
        /// means three requests and two delays.
        /// </summary>
        private async Task CheckTransactionForCompletionV2(Payment<TPurchase, PaymentExtra> payment)
        {
            for (int i = 0; i < this._settings.InProcessRetryCount; ++i)
            {
                VerifyPurchaseInfo verifiedInfo;
                var data = await _api.GetTransactionStatus(payment.Extra.TransactionId)
                    .ConfigureAwait(continueOnCapturedContext: false);

                ITransactionStatusModel model;
                try
                {
                    var response = data.GetResult().Data;
                    model = _transactionStatusModelBuilder.Build(response);
                    payment.Extra.TransactionStatus = model.Status;
                    payment.Extra.TransactionStatusResponse = model;
                }
                catch (AppException)
                {
                    model = null;
                    payment.Extra.TransactionStatusResponse = null;
                    payment.Extra.TransactionStatus = "(null)";
                }
                
                _eventStreamService.SendGetTransactionStatusEvent(payment, PaymentApiVersion.V2, payment.IsRecovery);
                verifiedInfo = new VerifyPurchaseInfo(data);

                if (model == null)
                {
                    payment.ErrorDescription = "response is (null)";
                    HandleNeedRetry(payment);
                    _verifyPurchaseObserver.OnGetTransactionStatusCompleted(payment, verifiedInfo);
                    // A failed parse ends polling at once; there are no further attempts within
                    // this call.
                    break;
                }

                if (model.Status == "IN_PROCESS")
                {
                    // Only attempts before the last one wait and retry. The last IN_PROCESS reply
                    // is handed to ProcessTransactionStatus so the payment still ends with a
                    // status.
                    if (i < _settings.InProcessRetryCount - 1)
                    {
                        _verifyPurchaseObserver.OnGetTransactionStatusInProcess(payment, verifiedInfo);
                        await Task.Delay(_settings.InProcessRetryTimeout);
                    }
                    else
                    {
                        await ProcessTransactionStatus(model, payment);
                        _verifyPurchaseObserver.OnGetTransactionStatusCompleted(payment, verifiedInfo);
                        break;
                    }
                }
                else
                {
                    await ProcessTransactionStatus(model, payment);
                    _verifyPurchaseObserver.OnGetTransactionStatusCompleted(payment, verifiedInfo);
                    break;
                }
            }
        }

        #endregion

        #region V3

        /// <summary>
        /// Internal purchases use UpdateInternalTransaction, which takes only the id and timeout.
        /// Store purchases send the payment method, the store parameters and the recovery flag. The
        /// rest mirrors VerifyV2, but models are built with BuildV3.
        /// </summary>
        public virtual async Task VerifyV3(Payment<TPurchase, PaymentExtra> payment)
        {
            Log.Info(LogCategory.Payments, "VerifyV3 Flow");
            
            IDictionary<string, string> storeSpecificParams = GetStoreSpecificParams(payment);
            PaymentMethod paymentMethod = this._paymentMethodProvider.GetPaymentMethod(payment.PurchaseType);

            ApiResponse<TransactionStatusResponseDtoV3> response;
            if (payment.Extra.IsInternalPurchase)
            {
                response = await _api
                    .UpdateInternalTransaction(payment.Extra.TransactionId, this._settings.HttpTimeout)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
            else
            {
                response = await _api
                    .UpdateTransactionV3(payment.Extra.TransactionId, paymentMethod, storeSpecificParams,
                        payment.IsRecovery, this._settings.HttpTimeout, 1)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }

            ITransactionStatusModel model;
            try
            {
                var data = response.GetResult().Data;
                model = _transactionStatusModelBuilder.BuildV3(data);
                payment.Extra.TransactionStatus = model.Status;
                payment.Extra.TransactionStatusResponse = model;

                // As in V2, a recovery swaps in the server ticket so
                // CheckTransactionForCompletionV3 polls with it.
                if (payment.IsRecovery && !string.IsNullOrEmpty(model.TransactionTicket))
                    payment.Extra.TransactionId = model.TransactionTicket;
            }
            catch (AppException exp)
            {
                Log.Error(LogCategory.Payments, "Cant build ITransactionStatusModel", exp);
                model = null;
                payment.Extra.TransactionStatusResponse = null;
                payment.Extra.TransactionStatus = "(null)";
            }

            _eventStreamService.SendUpdateTransactionEvent(payment, PaymentApiVersion.V2, payment.IsRecovery);
            var verifiedInfo = new VerifyPurchaseInfo(response);
            // For internal purchases, HandleNeedRetry marks the payment Unrecoverable straight
            // away instead of starting the need-retry timer.
            if (model == null)
            {
                payment.ErrorDescription = "response is (null)";
                HandleNeedRetry(payment);
                this._verifyPurchaseObserver.OnUpdateTransactionCompleted(payment, verifiedInfo);
                return;
            }

            if (model.Status == "IN_PROCESS")
            {
                this._verifyPurchaseObserver.OnGetTransactionStatusInProcess(payment, verifiedInfo);
                await CheckTransactionForCompletionV3(payment);
            }
            else
            {
                await ProcessTransactionStatus(model, payment);
            }

            this._verifyPurchaseObserver.OnUpdateTransactionCompleted(payment, verifiedInfo);
        }

        /// <summary>
        /// Starts from the purchase's validation values and adds the transaction id under
        /// "transactionTicket", overwriting any existing entry with that key. The key is left out
        /// when the id is null or empty.
        /// </summary>
        protected virtual IDictionary<string, string> GetStoreSpecificParams(Payment<TPurchase, PaymentExtra> payment)
        {
            var storeSpecificParams = payment.GetValidationValues();

            if (!string.IsNullOrEmpty(payment.Extra.TransactionId))
            {
                storeSpecificParams["transactionTicket"] = payment.Extra.TransactionId;
            }

            return storeSpecificParams;
        }

        /// <summary>
        /// The loop is capped at 100 iterations, while the exit decision uses InProcessRetryCount.
        /// Each iteration either waits and continues or breaks. Example with a count of 5: up to
        /// five requests, with the fifth IN_PROCESS processed as final. With a count of 0 or less,
        /// i &lt; count - 1 is false on the first pass, so the first IN_PROCESS reply is processed
        /// and polling stops after one request.
        /// </summary>
        private async Task CheckTransactionForCompletionV3(Payment<TPurchase, PaymentExtra> payment)
        {
            const int MaxRetryCount = 100;
            for (int i = 0; i < MaxRetryCount; ++i)
            {
                VerifyPurchaseInfo verifiedInfo;
                var verificationResult = await _api.GetTransactionStatusV3(payment.Extra.TransactionId)
                    .ConfigureAwait(continueOnCapturedContext: false);

                ITransactionStatusModel model;
                try
                {
                    var data = verificationResult.GetResult().Data;
                    model = _transactionStatusModelBuilder.BuildV3(data);
                    payment.Extra.TransactionStatus = model.Status;
                    payment.Extra.TransactionStatusResponse = model;
                }
                catch (AppException exp)
                {
                    Log.Error(LogCategory.Payments, "Can't build TransactionStatusModel V3", exp);
                    model = null;
                    payment.Extra.TransactionStatusResponse = null;
                    payment.Extra.TransactionStatus = "(null)";
                }
                
                _eventStreamService.SendGetTransactionStatusEvent(payment, PaymentApiVersion.V3, payment.IsRecovery);
                verifiedInfo = new VerifyPurchaseInfo(verificationResult);

                // Unlike V2, the parse failure is logged before falling back to the need-retry
                // timer.
                if (model == null)
                {
                    payment.ErrorDescription = "response is (null)";
                    HandleNeedRetry(payment);
                    _verifyPurchaseObserver.OnGetTransactionStatusCompleted(payment, verifiedInfo);
                    break;
                }

                if (model.Status == "IN_PROCESS")
                {
                    if (i < _settings.InProcessRetryCount - 1)
                    {
                        Log.Info(LogCategory.Payments, "Transaction InProcess will retry getTransactionStatus after delay");
                        _verifyPurchaseObserver.OnGetTransactionStatusInProcess(payment, verifiedInfo);
                        await Task.Delay(_settings.InProcessRetryTimeout);
                    }
                    else
                    {
                        Log.Info(LogCategory.Payments, $"Transaction InProcess but {i} calls getTransactionStatus has been amde from {_settings.InProcessRetryCount} avaliable");
                        await ProcessTransactionStatus(model, payment);
                        _verifyPurchaseObserver.OnGetTransactionStatusCompleted(payment, verifiedInfo);
                        break;
                    }
                }
                else
                {
                    await ProcessTransactionStatus(model, payment);
                    _verifyPurchaseObserver.OnGetTransactionStatusCompleted(payment, verifiedInfo);
                    break;
                }
            }
        }

        #endregion
        
        #region Private API

        /// <summary>
        /// Maps the server status string to the payment outcome. OK and ALREADY_PROVIDED verify the
        /// payment. IN_PROCESS and INVALID_REQUEST give NeedRetry directly, without the timestamp
        /// timers. The five listed rejection statuses give Unrecoverable. TRANSACTION_NOT_FOUND and
        /// REWARD_FAILED have their own handlers. Any other string records the status and message
        /// in ErrorDescription and goes through the need-retry timer.
        /// </summary>
        private async Task ProcessTransactionStatus(ITransactionStatusModel response, Payment<TPurchase, PaymentExtra> payment)
        {
            switch (response.Status)
            {
                case "OK":
                    payment.VerifyStatus = VerifyStatus.Verified;
                    // The verified event is published with the model before the local balance is
                    // updated.
                    _eventBusService.Publish("Payments", "PaymentTransactionVerified", response);
                    ActualizeBalance(response, payment.IsRecovery);
                    break;

                case "IN_PROCESS":
                case "INVALID_REQUEST":
                    payment.VerifyStatus = VerifyStatus.NeedRetry;
                    break;
                
                case "NATIVE_TRANSACTION_DUPLICATED":
                case "TRANSACTION_REJECTED":
                case "RECEIPT_VALIDATION_FAILED":
                case "FULFILLED_EXTERNALLY":
                case "FORCE_CLOSE":
                    payment.VerifyStatus = VerifyStatus.Unrecoverable;
                    break;
                    
                case "ALREADY_PROVIDED":
                    payment.VerifyStatus = VerifyStatus.Verified;
                    payment.Warning = PaymentWarning.AlreadyProvidedOnBank;
                    // The purchase was already credited. The balance comes from the server rather
                    // than from adding coinsAdded locally.
                    await RefreshBalance(response);
                    break;

                case "TRANSACTION_NOT_FOUND":
                    HandleTransactionNotFound(payment);
                    break;
                
                case "REWARD_FAILED":
                    HandleTransactionNotFoundRewardFailed(payment);
                    break;
                    
                default:
                    Log.Error($"Unexpected status = '{response.Status}' with message = '{response.Message}'");
                    payment.ErrorDescription = $"status = {response.Status}, message = \"{response.Message}\"";
                    HandleNeedRetry(payment);
                    break;
            }
        }
        
        /// <summary>
        /// Marks the payment Unrecoverable and sets PaymentRewardFailed on the purchase.
        /// TransactionStatus is written explicitly, so it reads REWARD_FAILED even when the handler
        /// is reached with other field values.
        /// </summary>
        private void HandleTransactionNotFoundRewardFailed(IPayment<PaymentExtra> payment)
        {
            Log.Info(LogCategory.Payments, $"Transaction status is REWARD_FAILED. Marking payment as {VerifyStatus.Unrecoverable}.");
            payment.VerifyStatus = VerifyStatus.Unrecoverable;
            payment.Purchase.Error = PurchaseError.PaymentRewardFailed;
            payment.Extra.TransactionStatus = "REWARD_FAILED";
        }

        /// <summary>
        /// Uses TransactionNotFoundTimestamp as a first-seen marker, where 0 means unset. The first
        /// call stores the current UTC ticks and asks for a retry. Later calls compare the elapsed
        /// time with PaymentUnrecoverableTimeout. Example with a 24-hour timeout: seen again 1 hour
        /// after the first sighting gives NeedRetry, and 25 hours after gives Unrecoverable. The
        /// timestamp is never cleared here, and it is separate from the need-retry timestamp.
        /// </summary>
        private void HandleTransactionNotFound(IPayment<PaymentExtra> payment)
        {
            Log.Info(LogCategory.Payments, "Transaction status is TRANSACTION_NOT_FOUND. Checking TransactionNotFoundTimestamp.");
            if (payment.Extra.TransactionNotFoundTimestamp == 0)
            {
                payment.Extra.TransactionNotFoundTimestamp = DateTime.UtcNow.Ticks;
                payment.VerifyStatus = VerifyStatus.NeedRetry;
                Log.Info(LogCategory.Payments, $"TransactionNotFoundTimestamp is not set, setting TransactionNotFoundTimestamp = {payment.Extra.TransactionNotFoundTimestamp}. Marking payment as {VerifyStatus.NeedRetry}.");
            }
            else
            {
                Log.Info(LogCategory.Payments, $"TransactionNotFoundTimestamp = {payment.Extra.TransactionNotFoundTimestamp}. Checking if PaymentUnrecoverableTimeout has expired.");
                // The tick difference becomes a TimeSpan. The comparison is strictly greater, so
                // an elapsed time equal to the timeout still retries.
                if (new TimeSpan(DateTime.UtcNow.Ticks - payment.Extra.TransactionNotFoundTimestamp) > _settings.PaymentUnrecoverableTimeout)
                {
                    payment.VerifyStatus = VerifyStatus.Unrecoverable;
                    Log.Info(LogCategory.Payments, $"PaymentUnrecoverableTimeout has expired. Marking payment as {VerifyStatus.Unrecoverable}.");
                }
                else
                {
                    payment.VerifyStatus = VerifyStatus.NeedRetry;
                    Log.Info(LogCategory.Payments, $"PaymentUnrecoverableTimeout has not yet expired. Marking payment as {VerifyStatus.NeedRetry}.");
                }
            }
        }

        /// <summary>
        /// Internal purchases go straight to Unrecoverable and never start the timer. For other
        /// purchases, TransactionNeedRetryTimestamp works like the not-found timer but is measured
        /// against PaymentNeedRetryTimeout, so failed parses and unknown statuses share one
        /// deadline per payment.
        /// </summary>
        private void HandleNeedRetry(IPayment<PaymentExtra> payment)
        {
            if (payment.Extra.IsInternalPurchase)
            {
                payment.VerifyStatus = VerifyStatus.Unrecoverable;
                return;
            }

            Log.Info(LogCategory.Payments | LogCategory.Network, "Transaction status is NEED_RETRY. Checking TransactionNeedRetryTimestamp.");
            if (payment.Extra.TransactionNeedRetryTimestamp == 0)
            {
                payment.Extra.TransactionNeedRetryTimestamp = DateTime.UtcNow.Ticks;
                payment.VerifyStatus = VerifyStatus.NeedRetry;
                Log.Info(LogCategory.Payments, $"TransactionNeedRetryTimestamp is not set, setting TransactionNeedRetryTimestamp = {payment.Extra.TransactionNeedRetryTimestamp}. Marking payment as {VerifyStatus.NeedRetry}.");
            }
            else
            {
                Log.Info(LogCategory.Payments, $"TransactionNeedRetryTimestamp = {payment.Extra.TransactionNeedRetryTimestamp}, Now = {DateTime.UtcNow.Ticks}. Checking if PaymentNeedRetryTimeout has expired.");
                if (new TimeSpan(DateTime.UtcNow.Ticks - payment.Extra.TransactionNeedRetryTimestamp) > _settings.PaymentNeedRetryTimeout)
                {
                    payment.VerifyStatus = VerifyStatus.Unrecoverable;
                    Log.Info(LogCategory.Payments, $"PaymentNeedRetryTimeout has expired. Marking payment as {VerifyStatus.Unrecoverable}.");
                }
                else
                {
                    payment.VerifyStatus = VerifyStatus.NeedRetry;
                    Log.Info(LogCategory.Payments, $"PaymentNeedRetryTimeout has not yet expired. Marking payment as {VerifyStatus.NeedRetry}.");
                }
            }
        }
        
        /// <summary>
        /// The server balance is applied only if it is non-null, coinsAdded passes
        /// IsInsignificant(0.01) as not insignificant, and the absolute difference from
        /// DisplayBalance also passes that check. Otherwise the local balance is left untouched.
        /// </summary>
        private async Task RefreshBalance(ITransactionStatusModel model)
        {
            var actualBalance = await _balanceProvider.FetchActualBalance();
            // The empty property pattern tests a nullable result for a value and binds it as
            // balanceNotNull.
            if (actualBalance is { } balanceNotNull
                && !model.PurchaseSpecificInfo.coinsAdded.IsInsignificant(0.01)
                && !(Math.Abs(balanceNotNull - _balance.DisplayBalance)).IsInsignificant(0.01))
            {
                _balance.SetRealBalanceSilent(balanceNotNull, model.PurchaseSpecificInfo.coinsAdded);
            }
        }

        /// <summary>
        /// Chooses the balance rule by the same PaymentsV3 flag as Verify. V2 trusts the server's
        /// currentBalance, while V3 adds coinsAdded to the local RealBalance.
        /// </summary>
        private void ActualizeBalance(ITransactionStatusModel model, bool isRecovery)
        {
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.PaymentsV3))
            {
                ActualizeBalanceV3(model, isRecovery);
                return;
            }
            ActualizeBalanceV2(model);
        }

        /// <summary>
        /// Updates only when PurchaseSpecificInfo is present and both coinsAdded and currentBalance
        /// pass the IsInsignificant(0.01) check, so a reported currentBalance of 0 skips the
        /// update.
        /// </summary>
        private void ActualizeBalanceV2(ITransactionStatusModel model)
        {
            if (model.PurchaseSpecificInfo is { } purchaseSpecificInfo
                && !purchaseSpecificInfo.coinsAdded.IsInsignificant(0.01)
                && !purchaseSpecificInfo.currentBalance.IsInsignificant(0.01))
            {
                var newBalance = purchaseSpecificInfo.currentBalance;
            
                // For page type 7, coinsAdded is added on top of the reported balance. Example:
                // currentBalance 100 and coinsAdded 20 give 120 for type 7, and 100 for any other
                // type.
                if (model.PaymentPageTypeId == 7)
                    newBalance += purchaseSpecificInfo.coinsAdded;
            
                _balance.SetRealBalanceSilent(newBalance, purchaseSpecificInfo.coinsAdded);
            }
        }
        
        /// <summary>
        /// Starts from the local RealBalance. A normal purchase adds coinsAdded, while a recovery
        /// keeps RealBalance unchanged and still passes coinsAdded along. Example: RealBalance 50
        /// and coinsAdded 10 give 60, or 50 when recovering.
        /// </summary>
        private void ActualizeBalanceV3(ITransactionStatusModel model, bool isRecovery)
        {
            if (model != null && !model.PurchaseSpecificInfo.coinsAdded.IsInsignificant(0.01))
            {
                var newBalance = _balance.RealBalance; 
            
                if (isRecovery == false)
                    newBalance += model.PurchaseSpecificInfo.coinsAdded;

                _balance.SetRealBalanceSilent(newBalance, model.PurchaseSpecificInfo.coinsAdded);
            }
        }
        #endregion
    }
}
