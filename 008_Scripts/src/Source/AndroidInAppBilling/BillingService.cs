/*
 * Wraps the Android in-app billing service reached through a generic ServiceConnection. Initialize
 * binds the service, waits for the bound interface and asks it whether "inapp" and "subs" items
 * are supported, folding the answers into the Capabilities flags. It reports start, failure and
 * completion to the purchase observer. The other async methods each await the connection's service
 * and forward one remote call with the app's package name, returning the raw result unchecked.
 * Dispose unbinds only when Initialize got past BindService, and it acts only once.
 */
#pragma warning disable 649, 1591

namespace InAppPurchases.GooglePlay
{
    using System;
    using System.Threading.Tasks;
    using global::Android.Content;
    using global::Android.OS;
    using InAppPurchases.Android.Common;
    using InAppPurchases.GooglePlay.Model;

    public class BillingService : IDisposable
    {
        /// <summary>
        /// Read once from the application context and sent with every remote call below.
        /// </summary>
        private readonly string _packageName;
        private readonly Context _context;
        private readonly IGooglePlayPurchaseObserver _purchaseObserver;
        private readonly IPaymentLogger _logger;
        /// <summary>
        /// Turns the bound binder into the billing interface through AsInterface; each method
        /// awaits GetService on it before calling the service.
        /// </summary>
        private readonly ServiceConnection<Com.Android.Vending.Billing.IInAppBillingService> _connection;

        /// <summary>
        /// Stays None until Initialize runs and is rebuilt from None on each Initialize call.
        /// </summary>
        private BillingServiceCapabilities _capabilities;
        /// <summary>
        /// Set only once BindService has returned without throwing, so Dispose never unbinds a
        /// connection that was not bound.
        /// </summary>
        private bool _bindServiceCalled;
        private bool _disposed;

        public BillingService(
            Context context,
            IGooglePlayPurchaseObserver purchaseObserver,
            IPaymentLogger logger,
            IServiceConnectionLogger serviceConnectionLogger)
        {
            // context.ApplicationContext must be non-null here, or construction fails.
            this._packageName = context.ApplicationContext.PackageName;
            this._context = context;
            this._purchaseObserver = purchaseObserver;
            this._logger = logger;
            this._connection = new ServiceConnection<Com.Android.Vending.Billing.IInAppBillingService>(
                Com.Android.Vending.Billing.IInAppBillingServiceStub.AsInterface,
                serviceConnectionLogger);
        }

        public BillingServiceCapabilities Capabilities
        {
            get
            {
                return this._capabilities;
            }
        }

        public void Dispose()
        {
            // Repeat calls return here, so unbinding happens at most once.
            if (this._disposed)
            {
                return;
            }

            // Marked before unbinding, so a failed unbind is logged once and not retried by a
            // later Dispose.
            this._disposed = true;

            if (this._bindServiceCalled)
            {
                try
                {
                    // Any exception is logged and swallowed, so Dispose itself does not throw.
                    this._context.UnbindService(this._connection);
                }
                catch (Exception ex)
                {
                    this._logger.Error(string.Format(
                        "BillingService: Failed to unbind service for intent with action = {0} and package = {1}.",
                        "com.android.vending.billing.InAppBillingService.BIND",
                        "com.android.vending"), ex);
                }
            }
        }

        /// <summary>
        /// Returns the connection state together with the flags gathered, so callers can tell a
        /// failed bind from missing billing support.
        /// </summary>
        public async Task<Tuple<ServiceBindState, BillingServiceCapabilities>> Initialize()
        {
            this._logger.Debug("BillingService: initialization...");
            // Cleared first so flags from an earlier Initialize call do not carry over.
            this._capabilities = BillingServiceCapabilities.None;
            this._purchaseObserver.OnInitStarted();

            try
            {
                // Ensure that IInAppBillingService instance has been retrieved.
                //
                this._context.BindService(
                    "com.android.vending.billing.InAppBillingService.BIND",
                    "com.android.vending",
                    Bind.AutoCreate,
                    this._connection);

                this._bindServiceCalled = true;

                // An exception from binding or waiting here skips both support checks and lands in
                // the catch blocks below, leaving the flags at None.
                var iinAppBillingService = await this._connection.GetService();

                this._logger.Debug("BillingService: IInAppBillingService bound successfully.");

                // Determine support for types in-app purchases and subscriptions.
                //
                int responseCode = iinAppBillingService.IsBillingSupported(
                    3,
                    this._packageName,
                    ItemType.inapp.ToString());

                // Only an exact Ok adds the flag; any other code is logged with its enum name.
                if (responseCode == (int)BillingResponseCode.Ok)
                {
                    this._capabilities |= BillingServiceCapabilities.InApps;
                }
                else
                {
                    this._logger.Error(string.Format(
                        "BillingService: Billing is not supported for type 'inapp'. ErrorCode = {0} ({1}).",
                        responseCode,
                        ((BillingResponseCode)responseCode).ToString()));
                }

                responseCode = iinAppBillingService.IsBillingSupported(
                    3,
                    this._packageName,
                    ItemType.subs.ToString());

                // A missing "subs" type is logged only as a warning, while a missing "inapp" type
                // is logged as an error.
                if (responseCode == (int)BillingResponseCode.Ok)
                {
                    this._capabilities |= BillingServiceCapabilities.Subscriptions;
                }
                else
                {
                    this._logger.Warn(string.Format(
                        "BillingService: Billing is not supported for type 'subs'. ErrorCode = {0} ({1}).",
                        responseCode,
                        ((BillingResponseCode)responseCode).ToString()));
                }
            }
            catch (ServiceBindException exception)
            {
                this._logger.Error(string.Format(
                    "BillingService: Failed to bind service for intent with action = {0} and package = {1}. {2}",
                    "com.android.vending.billing.InAppBillingService.BIND",
                    "com.android.vending",
                    exception.Message));

                // Signals failure, but execution still falls through to OnInitCompleted, so on
                // failure the observer receives both calls.
                this._purchaseObserver.OnInitFailed();
            }
            catch (Exception ex)
            {
                this._logger.Error(string.Format(
                    "BillingService: Failed to bind service for intent with action = {0} and package = {1}.",
                    "com.android.vending.billing.InAppBillingService.BIND",
                    "com.android.vending"), ex);

                this._purchaseObserver.OnInitFailed();
            }

            // Reached on success and after either caught exception.
            this._purchaseObserver.OnInitCompleted();

            // On partial failure the flags keep what was set before the throw; for example, if the
            // "subs" check throws, the result still holds InApps.
            return new Tuple<ServiceBindState, BillingServiceCapabilities>(this._connection.State, this._capabilities);
        }

        public async Task<int> ConsumePurchase(string purchaseToken)
        {
            // Ensure that IInAppBillingService instance has been retrieved.
            //
            var iinAppBillingService = await this._connection.GetService();

            // The service's response code is returned unchanged; checking it against
            // BillingResponseCode is left to the caller.
            return iinAppBillingService.ConsumePurchase(
                3,
                this._packageName,
                purchaseToken);
        }

        public async Task<Bundle> GetBuyIntent(string sku, ItemType type, string developerPayload = null)
        {
            // Ensure that IInAppBillingService instance has been retrieved.
            //
            var iinAppBillingService = await this._connection.GetService();

            // developerPayload defaults to null and is passed through as given.
            return iinAppBillingService.GetBuyIntent(
                3,
                this._packageName,
                sku,
                type.ToString(),
                developerPayload);
        }

        public async Task<Bundle> GetPurchases(
            ItemType type,
            string continuationToken)
        {
            // Ensure that IInAppBillingService instance has been retrieved.
            //
            var iinAppBillingService = await this._connection.GetService();

            // The continuation token is forwarded unchanged and the Bundle is returned raw, so any
            // paging over results is up to the caller.
            return iinAppBillingService.GetPurchases(
                3,
                this._packageName,
                type.ToString(),
                continuationToken);
        }

        public async Task<Bundle> GetSkuDetails(Bundle skusBundle, ItemType type)
        {
            // Ensure that IInAppBillingService instance has been retrieved.
            //
            var iinAppBillingService = await this._connection.GetService();

            // The caller builds skusBundle; it is forwarded as given.
            return iinAppBillingService.GetSkuDetails(
                3,
                this._packageName,
                type.ToString(),
                skusBundle);
        }
    }
}
