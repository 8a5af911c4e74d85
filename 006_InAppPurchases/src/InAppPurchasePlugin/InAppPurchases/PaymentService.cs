/*
 * Runs an in-app purchase through the store, verification and fulfillment, and recovers purchases
 * that were left unverified or unfulfilled. Initialize must run before Buy or RunRecovery, since
 * both await the task it stores. Buy runs the main flow: it checks that no earlier purchase of the
 * product is pending, then purchases, verifies, and fulfills only verified or unrecoverable
 * purchases, with the payment kept in local storage between purchase and a final verify result.
 * The recovery flow merges stored payments with the store's purchases and reruns verification and
 * fulfillment for each. Overlapping recovery requests fold into one more pass, and Dispose cancels
 * pending recovery through a shared token.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace InAppPurchases
{
    /// <summary>
    /// Generic over the payment record, the store purchase it wraps, and the verifier's result
    /// type, which is passed unchanged to the outcome callbacks.
    /// </summary>
    public class PaymentService<TPayment, TPurchase, TStatus> : IDisposable
        where TPayment : PaymentBase<TPurchase>
        where TPurchase : Purchase
        where TStatus : class
    {
        public PaymentService(
            PaymentContext<TPayment, TPurchase> paymentContext,
            IPurchaseService<TPurchase> purchaseService,
            IPaymentFactory<TPayment, TPurchase> paymentFactory,
            IPaymentStorage<TPayment, TPurchase> paymentStorage,
            IPaymentVerifier<TPayment, TPurchase, TStatus> paymentVerifier,
            IPaymentLogger paymentLogger)
        {
            _paymentContext = paymentContext;
            _purchaseService = purchaseService;
            _paymentFactory = paymentFactory;
            _paymentStorage = paymentStorage;
            _paymentVerifier = paymentVerifier;
            _paymentLogger = paymentLogger;

            // One token source serves the whole lifetime of the service, and every recovery run
            // shares its token, so a single Cancel in Dispose reaches all of them.
            _disposeTokenSource = new CancellationTokenSource();
            _disposeToken = _disposeTokenSource.Token;

            // A purchase restored by the store triggers a full recovery pass. Dispose removes this
            // handler.
            _purchaseService.PurchaseRestored += OnPurchaseRestored;
        }

        /// <summary>
        /// The token is checked only before the delay, before each pass and before each payment, so
        /// store or verifier calls already awaiting still run to completion after Dispose.
        /// </summary>
        public void Dispose()
        {
            // Unsubscribe from recover event
            _purchaseService.PurchaseRestored -= OnPurchaseRestored;

            // Cancel all background tasks
            _disposeTokenSource.Cancel(false);
        }

        public void Initialize()
        {
            // Starts store initialization without awaiting it. The stored task is shared, so later
            // awaits reuse one initialization rather than starting another.
            _initializeTask = InitializeInternal();
        }

        /// <summary>
        /// Fire-and-forget entry point: it returns at its first await, and when initialization
        /// reports false no recovery runs.
        /// </summary>
        public async void RunRecovery()
        {
            var isInitialized = await CompleteInitialize();
            if (!isInitialized)
            {
                return;
            }

            // Runs immediately, with no 30-second delay, because no main flow is being interrupted
            // here.
            RetryRestoreAsync(_disposeToken, false);
        }

        public bool CanMakePayments => _purchaseService.CanMakePayments;

        public TPayment CreatePayment(string productName)
        {
            return _paymentFactory.Create(productName);
        }

        /// <summary>
        /// Success or failure is reported through the callbacks and the payment's Error, Warning
        /// and VerifyStatus fields, not through the returned task.
        /// </summary>
        public async Task Buy(TPayment payment)
        {
            // Ensure initialize
            var isInitialized = await CompleteInitialize();
            // A failed initialization is only logged, with a break when a debugger is attached.
            // The main flow still runs afterwards.
            if (!isInitialized)
            {
                _paymentLogger.Info("PaymentService: Initialization failed.");

                if (Debugger.IsAttached) { Debugger.Break(); }
            }

            // Capture and release are paired through finally, so the context is released even when
            // the flow throws.
            _paymentContext.CaptureMainFlow(payment);
            try
            {
                await RunMainFlow(payment);
            }
            finally
            {
                _paymentContext.ReleaseMainFlow();
            }
        }

        private Task<bool> CompleteInitialize()
        {
            return _initializeTask;
        }

        private Task<bool> InitializeInternal()
        {
            return _purchaseService.Initialize();
        }

        /// <summary>
        /// Each step records its result on the payment instead of throwing, and the flow reads
        /// those fields to pick the next step.
        /// </summary>
        private async Task RunMainFlow(TPayment payment)
        {
            // Ensure the product is not unfulfilled from a previous failure
            await EnsureProductFulfilled(payment);
            // Only ProductIsUnfulfilled stops the flow here. A failed check sets a warning and
            // lets the purchase go ahead.
            if (payment.Error != PaymentError.None)
            {
                OnPurchaseFailed(payment, null);
                return;
            }

            // Purchase
            await Purchase(payment);
            // Purchase is null when the store call threw, so a thrown exception and any status
            // other than Purchased both end here.
            if (payment.Purchase == null || payment.Purchase.Status != PurchaseStatus.Purchased)
            {
                OnPurchaseFailed(payment, null);
                return;
            }

            // Verify
            var status = await Verify(payment, false);
            // VerifyStatus is set by the verifier, or set to NeedRetry by Verify when the verifier
            // throws.
            if (payment.VerifyStatus == VerifyStatus.Verified)
            {
                // Fulfill only when purchase is verified
                await Fulfill(payment, false);
                OnPurchased(payment, status);
            }
            else if (payment.VerifyStatus == VerifyStatus.Unrecoverable)
            {
                // Consume the product if it is unrecoverable since app can't do anything
                await Fulfill(payment, false);
                OnPurchaseFailed(payment, null);
            }
            else
            {
                // Any other status, such as NeedRetry, leaves the payment in local storage, where
                // Purchase stored it, so the delayed recovery pass can pick it up.
                OnPurchaseFailed(payment, null);

                // Recover with delay, since currently we may be in the middle
                // of purchasing flow and it can mess things up
                RetryRestoreAsync(_disposeToken, true);
            }
        }

        /// <summary>
        /// Per-payment recovery, an overload of the batch RunRecoveryFlow selected by parameter
        /// type. Statuses other than Verified and Unrecoverable fall through, and the payment stays
        /// in storage, where Verify updated it.
        /// </summary>
        private async Task RunRecoveryFlow(TPayment payment)
        {
            _paymentLogger.Info($"PaymentService: Recovery flow started [ProductName = '{payment.ProductName}'].");

            // Reset previous errors
            payment.Error = PaymentError.None;
            payment.ErrorDescription = null;

            // Verify
            var status = await Verify(payment, true);
            if (payment.VerifyStatus == VerifyStatus.Verified)
            {
                // Fulfill only when purchase is verified
                await Fulfill(payment, true);
                OnPurchaseRecovered(payment, status);
            }
            else if (payment.VerifyStatus == VerifyStatus.Unrecoverable)
            {
                // Consume the product if it is unrecoverable since app can't do anything
                await Fulfill(payment, true);
                OnPurchaseRecoverFailed(payment, status);
            }

            _paymentLogger.Info($"PaymentService: Recovery flow completed [ProductName = '{payment.ProductName}'].");
        }

        private void OnPurchaseRestored(TPurchase purchase)
        {
            _paymentLogger.Info($"PaymentService: Purchase restored [ProductName = '{purchase.ProductName}']. Triggering recovery flow.");

            RunRecovery();
        }

        /// <summary>
        /// Fire-and-forget wrapper. A cancellation during the 30000 ms (30 s) delay or the pass is
        /// swallowed, so Dispose ends recovery quietly.
        /// </summary>
        private async void RetryRestoreAsync(CancellationToken token, bool withDelay)
        {
            try
            {
                // Wait a bit
                if (withDelay)
                {
                    await Task.Delay(30000, token);
                }

                await RunRecoveryFlow(token);
            }
            catch (OperationCanceledException)
            {
                // Ignore it
            }
        }

        /// <summary>
        /// Batch recovery pass. The _restoring and _restoreAgain flags make sure that a request
        /// arriving mid-pass causes exactly one more pass after this one, not a concurrent one.
        /// </summary>
        private async Task RunRecoveryFlow(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // A request that arrives during a pass does no work itself. It only marks that the
            // running pass must schedule a rerun.
            if (_restoring)
            {
                _paymentLogger.Warn("PaymentService: Another recovery flow in process. Recovery flow will be scheduled to run again.");
                _restoreAgain = true;
                return;
            }

            // Recovery flow
            _restoring = true;
            // Cleared at the start, so only requests arriving during this pass cause a rerun.
            _restoreAgain = false;

            var unverifiedPayments = false;
            _paymentLogger.Info("PaymentService: Recovery flow started.");

            try
            {
                token.ThrowIfCancellationRequested();

                // Make list of all known payments
                var payments = new List<TPayment>(_paymentStorage.GetPayments());
                _paymentLogger.Info($"PaymentService: Found {payments.Count} payments in local storage.");

                // Get list of unfulfilled purchases
                var purchases = await _purchaseService.GetPurchases(true);
                _paymentLogger.Info($"PaymentService: Found {purchases.Count} unfulfilled purchases.");

                // Add purchases to the list and restore missing purchase info if needed
                foreach (var purchase in purchases)
                {
                    // Find corresponding payment
                    TPayment payment = default(TPayment);
                    foreach (var p in payments)
                    {
                        // A match needs both the same product name and IsSame on the stored
                        // purchase. For example, two stored payments for one product are told
                        // apart by their purchases.
                        if (string.Equals(purchase.ProductName, p.ProductName) && purchase.IsSame(p.Purchase))
                        {
                            payment = p;
                            _paymentLogger.Info($"PaymentService: Found matching payment for purchase [ProductName = '{purchase.ProductName}'].");
                            break;
                        }
                    }

                    // default(TPayment) is null here, so null means no stored payment matched this
                    // store purchase.
                    if (payment == null)
                    {
                        _paymentLogger.Info($"PaymentService: Could not find matching payment for purchase [ProductName = '{purchase.ProductName}']. Creating new payment.");

                        // The new payment is stored right away, so it survives if the pass is
                        // interrupted before verification.
                        payment = _paymentFactory.Create(purchase.ProductName, purchase);
                        payments.Add(payment);

                        AddToLocalStorage(payment);
                    }
                    else
                    {
                        // A matched payment keeps its stored fields, and its purchase is refreshed
                        // from the store's copy.
                        payment.Purchase.Update(purchase);
                    }
                }

                // Every payment goes through recovery, including stored payments that had no
                // matching store purchase.
                foreach (var payment in payments)
                {
                    token.ThrowIfCancellationRequested();

                    // Capture recovery flow
                    _paymentContext.CaptureRecoveryFlow(payment);

                    try
                    {
                        // Start recovery flow
                        await RunRecoveryFlow(payment);
                    }
                    finally
                    {
                        _paymentContext.ReleaseRecoveryFlow();
                    }

                    // Check if still unverified
                    if (payment.VerifyStatus != VerifyStatus.Verified &&
                        payment.VerifyStatus != VerifyStatus.Unrecoverable)
                    {
                        unverifiedPayments = true;
                    }
                }

                _paymentLogger.Info("PaymentService: Recovery flow completed.");
            }
            catch (OperationCanceledException)
            {
                // Cancelled externally
                _restoreAgain = false;
                // On cancellation the rerun request is dropped, and the exception propagates to
                // RetryRestoreAsync, which swallows it.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure ends the pass, skipping the remaining payments, but a pending
                // rerun request still triggers another pass.
                _paymentLogger.Error("PaymentService: Recovery flow failed.", e);
            }
            finally
            {
                // Cleared before the rerun check below, so the rescheduled pass is not rejected as
                // overlapping.
                _restoring = false;
            }

            // Run again if needed
            if (_restoreAgain)
            {
                _paymentLogger.Info("PaymentService: scheduling to run recovery flow again.");
                // Reruns immediately with the same token, so Dispose can still stop it.
                RetryRestoreAsync(token, false);
            }
        }

        /// <summary>
        /// Sets an error only when the store reports the product as unfulfilled. An exception is
        /// downgraded to a warning, so a failing check never blocks a purchase.
        /// </summary>
        private async Task EnsureProductFulfilled(TPayment payment)
        {
            try
            {
                var isUnfullfilled = await _purchaseService.IsUnfulfilled(payment.ProductName);
                if (isUnfullfilled)
                {
                    payment.Error = PaymentError.ProductIsUnfulfilled;
                }
            }
            catch (Exception e)
            {
                _paymentLogger.Error($"PaymentService: Failed to check if purchase is unfulfilled [ProductName = '{payment.ProductName}'].", e);

                // Treat this step as successful
                payment.Warning = PaymentWarning.CheckIsFullfilledError;
                payment.WarningDescription = $"{e.GetType().FullName}: {e.Message}";
            }
        }

        private async Task Purchase(TPayment payment)
        {
            try
            {
                // When the store call throws, Purchase keeps whatever value it had before, which
                // for a fresh payment is none, and the flow reports failure.
                payment.Purchase = await _purchaseService.Purchase(payment.ProductName);
            }
            catch (Exception e)
            {
                _paymentLogger.Error($"PaymentService: Purchase failed [ProductName = '{payment.ProductName}'].", e);

                payment.Error = PaymentError.PurchaseFailedWithException;
                payment.ErrorDescription = $"{e.GetType().FullName}: {e.Message}";
            }

            // Save to local storage when purchased
            if (payment.Purchase != null && payment.Purchase.Status == PurchaseStatus.Purchased)
            {
                // UTC ticks, counted in 100-nanosecond intervals, so the timestamp does not depend
                // on the device's time zone.
                payment.PurchaseTimestamp = DateTime.UtcNow.Ticks;
                // Persisted before verification, so a purchase that is paid but not yet verified
                // is still on disk for a later recovery pass.
                AddToLocalStorage(payment);
            }
        }

        private async Task<TStatus> Verify(TPayment payment, bool recoveryFlow)
        {
            // Stays null when the verifier throws, and that null is what the callbacks receive.
            var status = default(TStatus);
            try
            {
                status = await _paymentVerifier.Verify(payment, recoveryFlow);
            }
            catch (Exception e)
            {
                _paymentLogger.Error($"PaymentService: Failed to verify purchase [ProductName = '{payment.ProductName}'].", e);

                // Mark for retry since the purchase could not be verified
                payment.VerifyStatus = VerifyStatus.NeedRetry;

                // The exception text is kept on the payment so that the failure callback can
                // report it.
                payment.Error = PaymentError.VerifyFailedWithException;
                payment.ErrorDescription = $"{e.GetType().FullName}: {e.Message}";
            }

            // Remove payment from local storage if it is verified
            if (payment.VerifyStatus == VerifyStatus.Verified || payment.VerifyStatus == VerifyStatus.Unrecoverable)
            {
                // Always remove verified purchases
                RemoveFromLocalStorage(payment);
            }
            else if (recoveryFlow)
            {
                // Save payment in local storage (only in recovery flow)
                UpdateInLocalStorage(payment);
            }

            return status;
        }

        /// <summary>
        /// Fulfillment problems only set warnings. The caller still reports the purchase as
        /// completed, because verification has already decided the outcome.
        /// </summary>
        private async Task Fulfill(TPayment payment, bool recovery)
        {
            // Fulfill consumable purchases
            try
            {
                var success = await _purchaseService.Fulfill(payment.Purchase, recovery);
                if (!success)
                {
                    _paymentLogger.Error($"PaymentService: Failed to fulfill purchase [ProductName = '{payment.ProductName}'].");

                    // Set warning but treat this step as successful since we Verified the purchase
                    payment.Warning = PaymentWarning.FulfillFailed;
                }
            }
            catch (Exception e)
            {
                _paymentLogger.Error($"PaymentService: Failed to fulfill purchase [ProductName = '{payment.ProductName}']", e);

                // Treat this step as successful
                payment.Warning = PaymentWarning.FulfillFailedWithException;
                payment.WarningDescription = $"{e.GetType().FullName}: {e.Message}";
            }
        }

        /// <summary>
        /// Storage failures are logged and never rethrown, so a storage error cannot abort a
        /// purchase or recovery flow.
        /// </summary>
        private void AddToLocalStorage(TPayment payment)
        {
            try
            {
                _paymentStorage.AddPayment(payment);
                _paymentLogger.Info($"PaymentService: Adding payment to local storage [ProductName = '{payment.ProductName}'].");
            }
            catch (Exception e)
            {
                _paymentLogger.Warn($"PaymentService: Failed to add payment to local storage. Purchase may be lost [ProductName = '{payment.ProductName}'].", e);
            }
        }

        /// <summary>
        /// Used only by Verify in the recovery flow, to save the still-unverified state of a
        /// payment for the next pass.
        /// </summary>
        private void UpdateInLocalStorage(TPayment payment)
        {
            try
            {
                _paymentStorage.UpdatePayment(payment);
                _paymentLogger.Info($"PaymentService: Adding or updating payment in local storage [ProductName = '{payment.ProductName}'].");
            }
            catch (Exception e)
            {
                _paymentLogger.Warn($"PaymentService: Failed to add or update payment in local storage. Purchase may falsely report to be lost on restore [ProductName = '{payment.ProductName}'].", e);
            }
        }

        /// <summary>
        /// Called once a payment is Verified or Unrecoverable, so later recovery passes skip it.
        /// </summary>
        private void RemoveFromLocalStorage(TPayment payment)
        {
            try
            {
                _paymentStorage.RemovePayment(payment);
                _paymentLogger.Info($"PaymentService: Removing payment from local storage [ProductName = '{payment.ProductName}'].");
            }
            catch (Exception e)
            {
                _paymentLogger.Warn($"PaymentService: Failed to remove payment from local storage. Purchase may falsely report to be lost on restore [ProductName = '{payment.ProductName}'].", e);
            }
        }

        /// <summary>
        /// Virtual hooks that subclasses can override. The base versions invoke the private
        /// callback delegates, which do nothing by default.
        /// </summary>
        protected virtual void OnPurchased(TPayment payment, TStatus status)
        {
            Purchased(payment, status);
        }

        protected virtual void OnPurchaseFailed(TPayment payment, TStatus status)
        {
            PurchaseFailed(payment, status);
        }

        protected virtual void OnPurchaseRecovered(TPayment payment, TStatus status)
        {
            PurchaseRecovered(payment, status);
        }

        protected virtual void OnPurchaseRecoverFailed(TPayment payment, TStatus status)
        {
            PurchaseRecoverFailed(payment, status);
        }

        #region Private Fields

        private readonly PaymentContext<TPayment, TPurchase> _paymentContext;
        private readonly IPurchaseService<TPurchase> _purchaseService;
        private readonly IPaymentFactory<TPayment, TPurchase> _paymentFactory;
        private readonly IPaymentStorage<TPayment, TPurchase> _paymentStorage;
        private readonly IPaymentVerifier<TPayment, TPurchase, TStatus> _paymentVerifier;
        private readonly IPaymentLogger _paymentLogger;

        private readonly CancellationTokenSource _disposeTokenSource;
        private readonly CancellationToken _disposeToken;

        /// <summary>
        /// Set only by Initialize and awaited by Buy and RunRecovery.
        /// </summary>
        private Task<bool> _initializeTask;

        /// <summary>
        /// Volatile, so a read sees the latest write from any thread.
        /// </summary>
        private volatile bool _restoring;
        /// <summary>
        /// Set when a recovery request arrives mid-pass, and read after the pass to decide on a
        /// rerun.
        /// </summary>
        private bool _restoreAgain;

        #endregion

        #region Callbacks

        /// <summary>
        /// Initialized to empty delegates, so the On* methods can invoke them without a null check.
        /// </summary>
        private Action<TPayment, TStatus> Purchased = delegate { };
        private Action<TPayment, TStatus> PurchaseFailed = delegate { };
        private Action<TPayment, TStatus> PurchaseRecovered = delegate { };
        private Action<TPayment, TStatus> PurchaseRecoverFailed = delegate { };

        #endregion
    }
}
