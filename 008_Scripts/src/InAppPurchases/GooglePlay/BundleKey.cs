/*
 * String keys for reading fields out of Google Play billing response bundles, such as the response
 * code, single and list purchase data, their signatures and the continuation token for paged
 * purchase queries.
 */
namespace InAppPurchases.GooglePlay
{
    public static class BundleKey
    {
        public const string Code = "RESPONSE_CODE";
        public const string BuyIntent = "BUY_INTENT";
        public const string InAppPurchaseData = "INAPP_PURCHASE_DATA";
        public const string InAppDataSignature = "INAPP_DATA_SIGNATURE";
        public const string InAppPurchaseItemList = "INAPP_PURCHASE_ITEM_LIST";
        public const string InAppPurchaseDataList = "INAPP_PURCHASE_DATA_LIST";
        public const string InAppDataSignatureList = "INAPP_DATA_SIGNATURE_LIST";
        public const string InAppContinuationToken = "INAPP_CONTINUATION_TOKEN";
    }
}
