/*
 * Adapts the Google Play billing service to the generic purchase interface for in-app items: it
 * connects once, checks and lists existing purchases, runs the purchase flow and consumes
 * purchases to fulfill them. Billing results and exceptions become status and error values on
 * GooglePlayPurchase. Consume outcomes go to the purchase observer, and failures go to the logger.
 * Initialize shares one cached task across callers, while Purchase reads capabilities straight
 * from the billing service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using InAppPurchases.GooglePlay.Model;

namespace InAppPurchases.GooglePlay
{
    public class GooglePlayPurchaseService : IPurchaseService<GooglePlayPurchase>
    {
        private readonly GooglePlayBillingService _billingService;

        private readonly IGooglePlayPurchaseObserver _purchaseObserver;

        private readonly IPaymentLogger _logger;

        /// <summary>
        /// Created by the first Initialize call and shared afterwards; it yields the bind state and
        /// the reported capabilities.
        /// </summary>
        private Task<System.Tuple<Android.Common.ServiceBindState, BillingServiceCapabilities>> _initializationTask;

        public GooglePlayPurchaseService(GooglePlayBillingService billingService, IGooglePlayPurchaseObserver purchaseObserver, IPaymentLogger logger)
        {
            _billingService = billingService;
            _purchaseObserver = purchaseObserver;
            _logger = logger;
        }

        public event Action<GooglePlayPurchase> PurchaseRestored = purchase => {};

        public async Task<bool> Initialize()
        {
            // Initialize the service only on the first time.
            if (_initializationTask == null)
            {
                // The outer test skips locking once the task exists, and the inner test stops two
                // racing callers from both starting initialization.
                lock (this)
                {
                    if (_initializationTask == null)
                    {
                        _initializationTask = _billingService.Initialize();
                    }
                }
            }

            try
            {
                // A faulted task is kept, so every later call awaits the same failure, logs it and
                // returns false.
                var result = await _initializationTask;

                var bindState = result.Item1;
                var capabilities = result.Item2;

                // Both conditions are required: a bound service without the InApps capability
                // still yields false.
                return
                    bindState == Android.Common.ServiceBindState.Bound &&
                        capabilities.HasFlag(BillingServiceCapabilities.InApps);
            }
            catch (Exception exc)
            {
                _logger.Error("GooglePlayPurchaseService: Billing service initialization failed: ", exc);
            }

            return false;
        }

        public bool CanMakePayments
        {
            get { return true; }
        }

        public async Task<bool> IsUnfulfilled(string productName)
        {
            if (productName == null)
            {
                throw new ArgumentNullException("productName");
            }

            // Any existing in-app purchase for the product counts as unfulfilled and is logged as
            // a warning.
            var purchase = await _billingService.FindPurchase(productName, ItemType.inapp);

            if (purchase != null)
            {
                _logger.Warn(string.Format("GooglePlayPurchaseService: Already purchased. {0}", purchase), null);
            }

            return purchase != null;
        }

        public async Task<IList<GooglePlayPurchase>> GetPurchases(bool recovery)
        {
            var result = await _billingService.GetPurchases(ItemType.inapp, recovery);

#pragma warning disable 618
            // Each returned product becomes a Succeeded purchase with its id, signed data,
            // signature, order id and payload. An empty result gives an empty array.
            var purchases = new GooglePlayPurchase[result.Count];
            for (int i = 0; i < result.Count; i++)
            {
                var item = result[i];
                purchases[i] = new GooglePlayPurchase
                {
                    ProductName = item.ProductId,
                    PurchaseData = item.PurchaseData,
                    PurchaseSignature = item.Signature,
                    OrderId = item.OrderId,
                    DeveloperPayload = item.DeveloperPayload,
                    Status = PurchaseStatus.Succeeded
                };
            }
#pragma warning restore 618

            return purchases;
        }

        public async Task<GooglePlayPurchase> Purchase(string productName)
        {
            var purchaseResult = new GooglePlayPurchase {ProductName = productName};

            // Uses the capabilities the billing service holds now, without awaiting
            // initialization. Without InApps, the result is Failed with BillingUnavailable and no
            // purchase flow starts.
            if (!_billingService.Capabilities.HasFlag(BillingServiceCapabilities.InApps))
            {
                _logger.Error("GooglePlayPurchaseService: Purchase product '{0}' failed, billing is unavailable.", purchaseResult.ProductName);
                purchaseResult.Status = PurchaseStatus.Failed;
                purchaseResult.Error = PurchaseError.BillingUnavailable;
                return purchaseResult;
            }

            try
            {
                var purchase = await _billingService.PurchaseProduct(purchaseResult.ProductName, ItemType.inapp, null, true);

                // On success, the returned product's fields are copied onto the result.
                purchaseResult.PurchaseData = purchase.PurchaseData;
                purchaseResult.PurchaseSignature = purchase.Signature;
                purchaseResult.OrderId = purchase.OrderId;
                purchaseResult.DeveloperPayload = purchase.DeveloperPayload;
                purchaseResult.Status = PurchaseStatus.Succeeded;
                _logger.Debug("GooglePlayPurchaseService: Purchase product '{0}' completed.", purchaseResult.ProductName);
            }
            catch (PurchaseCanceledException)
            {
                // A user cancel yields Canceled with no error set, and it is logged only at debug
                // level.
                _logger.Debug("GooglePlayPurchaseService: Purchase product '{0}' canceled.", purchaseResult.ProductName);
                purchaseResult.Status = PurchaseStatus.Canceled;
            }
            catch (PurchaseResponseException exc)
            {
                _logger.Error(string.Format("GooglePlayPurchaseService: Purchase product '{0}' failed.", purchaseResult.ProductName), exc);
                // HasExtra is tested first so GetResponseCode only reads a code the intent
                // carries. ItemAlreadyOwned becomes AlreadyPurchased, and any other response
                // becomes UnexpectedError with the exception text.
                if (exc.Intent != null &&
                    exc.Intent.HasExtra(BundleKey.Code) &&
                    exc.Intent.GetResponseCode() == BillingResponseCode.ItemAlreadyOwned)
                {
                    purchaseResult.Status = PurchaseStatus.Failed;
                    purchaseResult.Error = PurchaseError.AlreadyPurchased;

                    _logger.Error(string.Format("GooglePlayPurchaseService: Purchase product '{0}' failed, product is already owned.", purchaseResult.ProductName), (Exception)null);
                }
                else
                {
                    purchaseResult.Status = PurchaseStatus.Failed;
                    purchaseResult.Error = PurchaseError.UnexpectedError;
                    purchaseResult.ErrorDescription = exc.ToString();
                }
            }
            catch (BillingException exc)
            {
                // Other billing exceptions also become UnexpectedError, while exceptions of other
                // types reach the caller.
                _logger.Error(string.Format("GooglePlayPurchaseService: Purchase product '{0}' failed.", purchaseResult.ProductName), exc);
                purchaseResult.Status = PurchaseStatus.Failed;
                purchaseResult.Error = PurchaseError.UnexpectedError;
                purchaseResult.ErrorDescription = exc.ToString();
            }

            return purchaseResult;
        }

        public async Task<bool> Fulfill(GooglePlayPurchase purchase, bool recovery)
        {
            PurchaseProduct product;
            // Signed data plus a signature are enough to rebuild the product locally. Otherwise
            // the product is looked up by name, and a miss is reported to the observer and returns
            // false without consuming anything.
            if (!string.IsNullOrEmpty(purchase.PurchaseData) && !string.IsNullOrEmpty(purchase.PurchaseSignature))
            {
                // PurchaseData can not be null or empty.
                // PurchaseSignature can not be null or empty.
                product = new PurchaseProduct(ItemType.inapp, purchase.PurchaseData, purchase.PurchaseSignature);
            }
            else
            {
                product = await _billingService.FindPurchase(purchase.ProductName, ItemType.inapp);

                if (product == null)
                {
                    _purchaseObserver.OnPurchaseConsumeFailed("Purchase not found", recovery);
                    _logger.Warn(string.Format("GooglePlayPurchaseService: Fulfill product '{0}' failed, purchase was not found.", purchase.ProductName), null);
                    return false;
                }
            }

            // Whichever product was chosen above is consumed by its purchase token.
            var responseCode = await _billingService.ConsumePurchase(product.PurchaseToken);

            if (responseCode == BillingResponseCode.OK)
            {
                _purchaseObserver.OnPurchaseConsumed(recovery);
                return true;
            }

            // A non-OK code is reported by its enum name, so ItemAlreadyOwned shows as status
            // code: 'ItemAlreadyOwned'. The recovery flag is passed through on every outcome.
            _purchaseObserver.OnPurchaseConsumeFailed(string.Format("Google Play returned an error response (status code: '{0}').", responseCode), recovery);
            _logger.Error("GooglePlayPurchaseService: Fulfill product '{0}' failed, responseCode = {1}.", product.ProductId, responseCode);

            return false;
        }
    }
}
