/*
 * Parses one purchase record from its JSON and keeps the raw JSON and signature alongside the
 * extracted fields.
 */
using Newtonsoft.Json.Linq;

namespace InAppPurchases.GooglePlay
{
    public class PurchaseProduct
    {
        public PurchaseProduct(ItemType itemType, string purchaseData, string signature)
        {
            ItemType = itemType;
            PurchaseData = purchaseData;
            Signature = signature;

            // JObject.Parse throws on invalid JSON, so a bad record fails in the constructor; a
            // missing string key simply gives null.
            var json = JObject.Parse(purchaseData);
            OrderId = (string)json["orderId"];
            PackageName = (string)json["packageName"];
            ProductId = (string)json["productId"];
            // The nullable casts let missing numeric fields default to 0 instead of throwing.
            PurchaseTime = (long?)json["purchaseTime"] ?? 0;
            PurchaseState = (int?)json["purchaseState"] ?? 0;
            DeveloperPayload = (string)json["developerPayload"];
            // The token comes from purchaseToken, or from token when that key is absent or null.
            PurchaseToken = (string)json["purchaseToken"] ?? (string)json["token"];
        }

        public ItemType ItemType { get; private set; }
        public string PurchaseData { get; private set; }
        public string Signature { get; private set; }
        public string OrderId { get; private set; }
        public string PackageName { get; private set; }
        public string ProductId { get; private set; }
        public long PurchaseTime { get; private set; }
        public int PurchaseState { get; private set; }
        public string DeveloperPayload { get; private set; }
        public string PurchaseToken { get; private set; }

        public override string ToString()
        {
            // Shows the raw purchase data rather than the parsed fields.
            return string.Format("PurchaseProduct({0}): {1}", ItemType, PurchaseData);
        }
    }
}
