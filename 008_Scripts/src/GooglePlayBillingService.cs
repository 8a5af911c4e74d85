/*
 * Runs the Android in-app billing flow over a wrapped billing service: it buys products, consumes
 * purchases, lists owned purchases and fetches product details. Products and purchases are cached
 * in an in-memory inventory along the way. A purchase checks the SKU against the cached details,
 * querying the store when it is missing, then requests a buy intent bundle. It launches that
 * bundle's pending intent through the activity and turns the result extras into a product. Most
 * stages report success or failure to the purchase observer, and failures surface as request,
 * response or cancel exceptions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using InAppPurchases.Android.Common;
using InAppPurchases.GooglePlay.Model;

namespace InAppPurchases.GooglePlay
{
    public class GooglePlayBillingService : IDisposable
    {
        /// <summary>
        /// Every store call goes through this one service object, which is built in the constructor
        /// and released by Dispose.
        /// </summary>
        private readonly BillingService _service;
        /// <summary>
        /// Filled by successful purchases, by GetPurchases and by GetSkuDetails; only
        /// PurchaseProduct's SKU check reads from it.
        /// </summary>
        private readonly Inventory _inventory;
        private readonly IActivity _activity;
        private readonly IGooglePlayPurchaseObserver _purchaseObserver;
        private readonly IPaymentLogger _logger;

        public GooglePlayBillingService(IActivity activity, IGooglePlayPurchaseObserver purchaseObserver, IPaymentLogger logger, IServiceConnectionLogger serviceConnectionLogger)
        {
            _inventory = new Inventory();
            _activity = activity;
            _purchaseObserver = purchaseObserver;
            _logger = logger;
            // The service gets the platform activity held by the wrapper, plus the same observer
            // and payment logger, so its own callbacks reach the same listeners.
            _service = new BillingService(activity.Activity, purchaseObserver, logger, serviceConnectionLogger);
        }

        public BillingServiceCapabilities Capabilities { get { return _service.Capabilities; } }

        /// <summary>
        /// Forwards to the service unchanged; the result pairs the bind state with the capabilities
        /// found.
        /// </summary>
        public async Task<Tuple<ServiceBindState, BillingServiceCapabilities>> Initialize()
        {
            return await _service.Initialize();
        }
        
        public void Dispose()
        {
            _service.Dispose();
        }

        /// <summary>
        /// With performSkuCheck false the lookup is skipped and the buy intent is requested
        /// directly; developerPayload is passed on to the buy intent request.
        /// </summary>
        public async Task<PurchaseProduct> PurchaseProduct(string sku, ItemType type, string developerPayload = null, bool performSkuCheck = true)
        {
            // before requesting purchase, check if it's a valid product
            // front end should not generally go into this situation
            if (performSkuCheck)
            {
                SkuDetail skuDetail = _inventory.GetSkuDetails(sku);
                if (skuDetail == null)
                {
                    // Queries the store for this single SKU; GetSkuDetails also stores each result
                    // in the inventory, so a later purchase of the same SKU skips this query.
                    IList<SkuDetail> skuDetails = await GetSkuDetails(new[] { sku }, type);
                    for (int i = 0; i < skuDetails.Count; i++)
                    {
                        if (skuDetails[i].ProductId == sku)
                        {
                            skuDetail = skuDetails[i];
                            break;
                        }
                    }
                }
                if (skuDetail == null)
                {
                    // Thrown before any buy intent is requested, so the observer hears nothing
                    // about this case.
                    throw new PurchaseRequestException(string.Format("Can not find product '{0}'", sku));
                }
            }

            Bundle buyIntentBundle;
            try
            {
                buyIntentBundle = await _service.GetBuyIntent(sku, type, developerPayload);
            }
            catch (Exception e)
            {
                _purchaseObserver.OnLaunchStoreViewFailed(e.ToString());
                // Only an exception from the call itself is reported to the observer; a non-Ok
                // code in the returned bundle is thrown just below without an observer call.
                throw new PurchaseRequestException(string.Format("Get buy intent failed for sku '{0}'", sku), e);
            }

            _logger.Debug(string.Format("GooglePlayBillingService: Got buyIntentBundle = {0}.", buyIntentBundle.ToDebugString()));

            BillingResponseCode responseCode = buyIntentBundle.GetResponseCode();
            if (responseCode != BillingResponseCode.Ok)
            {
                throw new PurchaseRequestException(string.Format("Get buy intent failed for sku '{0}' with code '{1}'", sku, responseCode), buyIntentBundle);
            }

            PendingIntent pendingIntent = buyIntentBundle.GetParcelable(BundleKey.BuyIntent) as PendingIntent;
            if (pendingIntent == null)
            {
                _purchaseObserver.OnLaunchStoreViewFailed(string.Format("Missing pending intent for key {0}", BundleKey.BuyIntent));
                throw new PurchaseRequestException(string.Format("Failed to get pending intent for sku '{0}'", sku), buyIntentBundle);
            }

            Tuple<Result, Intent> intentResult;
            try
            {
                // The request code and the empty fill-in Intent with zero flags are passed as they
                // are; the callback tells the observer the store view was launched.
                intentResult = await _activity.StartIntentSenderForResultAsync(pendingIntent.IntentSender, 721073, new Intent(), 0, 0, 0, () =>
                {
                    _purchaseObserver.OnLaunchStoreViewCompleted(buyIntentBundle.ToDebugString());
                });
            }
            catch (Exception e)
            {
                _purchaseObserver.OnLaunchStoreViewFailed(e.ToString());
                throw new PurchaseRequestException(string.Format("Purchase request failed for sku '{0}'", sku), e);
            }

            Result result = intentResult.Item1;
            Intent data = intentResult.Item2;

            // A cancel is reported with the extras when present, otherwise with an empty string,
            // and gets its own exception type so callers can tell it apart from a failure.
            if (result == Result.Canceled)
            {
                _purchaseObserver.OnPurchaseCanceled(data != null && data.Extras != null ? data.Extras.ToDebugString() : string.Empty);
                throw new PurchaseCanceledException();
            }

            // Any result other than Ok, or missing data, extras, or any of the three required
            // keys, throws without notifying the observer.
            if (result != Result.Ok || data == null || data.Extras == null || !data.Extras.ContainsKey(BundleKey.Code) || !data.Extras.ContainsKey(BundleKey.InAppPurchaseData) || !data.Extras.ContainsKey(BundleKey.InAppDataSignature))
            {
                throw new PurchaseResponseException(string.Format("Purchase failed for sku '{0}'", sku), data, result);
            }

            _logger.Debug(string.Format("GooglePlayBillingService: Got data.Extras = {0}.", data.Extras.ToDebugString()));

            // This is the code inside the purchase result, separate from the buy intent bundle's
            // code checked earlier; both must be Ok.
            responseCode = data.Extras.GetResponseCode();
            if (responseCode != BillingResponseCode.Ok)
            {
                _purchaseObserver.OnPurchaseFailed(data.Extras.ToDebugString(), string.Format("Google Play returned an error response (status code: '{0}').", responseCode));
                throw new PurchaseResponseException(string.Format("Purchase failed for sku '{0}' with code '{1}'", sku, responseCode), data, result);
            }

            // The observer is told of completion before the purchase data is parsed, so a parse
            // failure below still follows a completed notification.
            _purchaseObserver.OnPurchaseCompleted(data.Extras.ToDebugString());

            string iapData = data.Extras.GetString(BundleKey.InAppPurchaseData);
            string iapSignature = data.Extras.GetString(BundleKey.InAppDataSignature);

            _logger.Debug(string.Format("{0}: Successful purchase. Data: {1}, Signature: {2}, ItemType: {3}", "GooglePlayBillingService", iapData, iapSignature, type));

            // A product is added to the inventory only if it parses; otherwise the parse error is
            // wrapped with the result data and result code.
            try
            {
                PurchaseProduct product = new PurchaseProduct(type, iapData, iapSignature);
                _inventory.AddPurchase(product);
                return product;
            }
            catch (Exception e)
            {
                throw new PurchaseResponseException(string.Format("Failed to parse purchase data for sku '{0}'.", sku), data, result, e);
            }
        }

        /// <summary>
        /// Rejects a null or empty token before any store call; the service's raw result is cast to
        /// the response code enum without checking.
        /// </summary>
        public async Task<BillingResponseCode> ConsumePurchase(string purchaseToken)
        {
            if (string.IsNullOrEmpty(purchaseToken))
            {
                throw new BillingException("purchaseToken is null or empty string.");
            }

            return (BillingResponseCode) await _service.ConsumePurchase(purchaseToken);
        }

        /// <summary>
        /// Fetches all owned items of the type with recovery set to false and returns the first
        /// whose ProductId matches, or null. As a side effect, every owned item found is added to
        /// the inventory.
        /// </summary>
        public async Task<PurchaseProduct> FindPurchase(string productId, ItemType type)
        {
            IList<PurchaseProduct> products = await GetPurchases(type, false);
            for (int i = 0; i < products.Count; i++)
            {
                if (products[i].ProductId == productId)
                {
                    return products[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Pages through owned purchases: the first request sends a null continuation token, and
        /// each page's token drives the next request. The recovery flag is only forwarded to the
        /// observer callbacks.
        /// </summary>
        public async Task<IList<PurchaseProduct>> GetPurchases(ItemType type, bool recovery)
        {
            string continuationToken = null;
            List<PurchaseProduct> factoredPurchases = new List<PurchaseProduct>();
            do
            {
                _logger.Debug(string.Format("GooglePlayBillingService: GetPurchases with continuationToken = '{0}'.", continuationToken));
                Bundle purchasesBundle = await _service.GetPurchases(type, continuationToken);
                _logger.Debug(string.Format("GooglePlayBillingService: Got purchasesBundle = {0}.", purchasesBundle.ToDebugString()));
                // A page missing a required key or carrying a non-Ok code stops paging without
                // throwing, so the caller gets only the purchases gathered from earlier pages.
                if (!purchasesBundle.ContainsKey(BundleKey.Code) || !purchasesBundle.ContainsKey(BundleKey.InAppPurchaseItemList) || !purchasesBundle.ContainsKey(BundleKey.InAppPurchaseDataList) || !purchasesBundle.ContainsKey(BundleKey.InAppDataSignatureList))
                {
                    _purchaseObserver.OnGetPurchasesFailed(string.Format("Response missing required fields. {0}", purchasesBundle.ToDebugString()), recovery);
                    _logger.Error("GooglePlayBillingService: GetPurchases failed. Returned Bundle does not contain the required fields.");
                    break;
                }

                BillingResponseCode responseCode = purchasesBundle.GetResponseCode();
                if (responseCode != BillingResponseCode.Ok)
                {
                    _purchaseObserver.OnGetPurchasesFailed(string.Format("Response code = {0}", responseCode), recovery);
                    _logger.Error(string.Format("GooglePlayBillingService: GetPurchases failed with code '{0}'.", responseCode));
                    break;
                }

                _purchaseObserver.OnGetPurchasesCompleted(purchasesBundle.ToDebugString(), recovery);

                // The three lists are parallel by index and the loop runs over the data list's
                // count. The inner catch logs and skips one bad entry, while the outer catch
                // covers a failure reading the lists themselves.
                try
                {
                    IList<string> items = purchasesBundle.GetStringList(BundleKey.InAppPurchaseItemList);
                    IList<string> iapDataList = purchasesBundle.GetStringList(BundleKey.InAppPurchaseDataList);
                    IList<string> signatureList = purchasesBundle.GetStringList(BundleKey.InAppDataSignatureList);
                    for (int i = 0; i < iapDataList.Count; i++)
                    {
                        try
                        {
                            string iapData = iapDataList[i];
                            string signature = signatureList[i];
                            string currentProductId = items[i];
                            PurchaseProduct product = new PurchaseProduct(type, iapData, signature);
                            // An entry that parses but has no purchase token is left out of both
                            // the result and the inventory.
                            if (string.IsNullOrEmpty(product.PurchaseToken))
                            {
                                _logger.Warn("GooglePlayBillingService: BUG: empty/null token! Skipping. Purchased data: " + iapData);
                                continue;
                            }
                            factoredPurchases.Add(product);
                            _inventory.AddPurchase(product);
                            _logger.Debug(string.Format("GooglePlayBillingService: Product '{0}' is already purchased.", currentProductId));
                        }
                        catch (Exception e)
                        {
                            _logger.Error(string.Format("GooglePlayBillingService: Failed to parse purchase data."), e);
                        }
                    }
                }
                catch (Exception e)
                {
                    _purchaseObserver.OnGetPurchasesFailed(e.ToString(), recovery);
                    _logger.Error("GooglePlayBillingService: Failed to read purchase data from bundle.", e);
                }

                // Reached even after the outer catch, so a page whose lists could not be read
                // still advances to the next page. For example, a token "abc" requests another
                // page, while a null or empty token ends the loop.
                continuationToken = purchasesBundle.GetString(BundleKey.InAppContinuationToken);
            }
            while (!string.IsNullOrEmpty(continuationToken));
            return factoredPurchases;
        }

        /// <summary>
        /// Accepts between 1 and 20 SKUs per call, throwing a request exception for a null, empty
        /// or larger list before contacting the store.
        /// </summary>
        private async Task<IList<SkuDetail>> GetSkuDetails(IList<string> skus, ItemType type)
        {
            if (skus == null)
            {
                throw new SkuDetailRequestException("SKUs list should not be null.");
            }
            if (skus.Count == 0)
            {
                throw new SkuDetailRequestException("SKUs list should not be empty.");
            }
            if (skus.Count > 20)
            {
                throw new SkuDetailRequestException("IInAppBillingService only allows a maximum of 20 SKUs at one time. Batch your requests.");
            }

            Bundle querySkus = new Bundle();
            // The request and response use the literal keys ITEM_ID_LIST and DETAILS_LIST rather
            // than BundleKey constants.
            querySkus.PutStringArrayList("ITEM_ID_LIST", skus);

            Bundle skuDetailsBundle;
            try
            {
                skuDetailsBundle = await _service.GetSkuDetails(querySkus, type);
            }
            catch (Exception e)
            {
                // Only a failure of the call itself is wrapped as a request exception; problems
                // with the returned bundle become response exceptions below.
                throw new SkuDetailRequestException("Request failed.", e);
            }

            _logger.Debug(string.Format("GooglePlayBillingService: Got skuDetailsBundle = {0}.", skuDetailsBundle.ToDebugString()));

            if (!skuDetailsBundle.ContainsKey("DETAILS_LIST"))
            {
                throw new SkuDetailResponseException(string.Format("Key '{0}' is missing in bundle", "DETAILS_LIST"), skuDetailsBundle);
            }

            try
            {
                IList<string> details = skuDetailsBundle.GetStringList("DETAILS_LIST");
                // Any entry that fails to parse discards the whole batch as an exception, although
                // entries parsed before it have already been added to the inventory.
                SkuDetail[] products = new SkuDetail[details.Count];
                for (int i = 0; i < details.Count; i++)
                {
                    SkuDetail product = new SkuDetail(details[i]);
                    products[i] = product;
                    _inventory.AddSkuDetails(product);
                }
                // Entries come back in the bundle's order, which need not match the requested
                // SKUs, so callers match on ProductId.
                return products;
            }
            catch (Exception e)
            {
                throw new SkuDetailResponseException("Failed to parse sku detail data.", skuDetailsBundle, e);
            }
        }
    }
}
