/*
 * Keeps SKU details and purchases keyed by product id. Each dictionary is locked on itself for
 * every access, so the two stores can be used from different threads independently.
 */
using System.Collections.Generic;

namespace InAppPurchases.GooglePlay
{
    public class Inventory
    {
        private readonly Dictionary<string, SkuDetail> _skuDetails = new Dictionary<string, SkuDetail>();
        private readonly Dictionary<string, PurchaseProduct> _purchases = new Dictionary<string, PurchaseProduct>();

        public SkuDetail GetSkuDetails(string sku)
        {
            lock (_skuDetails)
            {
                SkuDetail detail;
                // An unknown sku yields null instead of throwing.
                return _skuDetails.TryGetValue(sku, out detail) ? detail : null;
            }
        }

        public void AddSkuDetails(SkuDetail detail)
        {
            lock (_skuDetails)
            {
                // Indexer assignment replaces an earlier entry with the same product id instead of
                // throwing.
                _skuDetails[detail.ProductId] = detail;
            }
        }

        public void AddPurchase(PurchaseProduct purchase)
        {
            lock (_purchases)
            {
                // A second purchase of the same product id overwrites the first.
                _purchases[purchase.ProductId] = purchase;
            }
        }
    }
}
