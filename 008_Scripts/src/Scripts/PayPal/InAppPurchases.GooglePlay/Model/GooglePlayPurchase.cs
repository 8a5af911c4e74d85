/*
 * Google Play form of a purchase, holding the signed purchase data and signature plus the order id
 * and developer payload.
 */
using System.Text;

namespace InAppPurchases.GooglePlay
{
    public class GooglePlayPurchase : Purchase
    {
        public string PurchaseData;
        public string PurchaseSignature;
        public string OrderId;
        public string DeveloperPayload;

        internal GooglePlayPurchase()
        {
        }

        /// <summary>
        /// These two keys match the keys GetValues fills, so only the signed data and the signature
        /// identify a purchase; the order id and payload are left out.
        /// </summary>
        public override string[] GetUniqueKeys()
        {
            return new[] { "signedData", "signature" };
        }

        public override System.Collections.Generic.IDictionary<string, string> GetValues()
        {
            var values = new System.Collections.Generic.Dictionary<string,string>();
            values.Add("signedData", PurchaseData);
            values.Add("signature", PurchaseSignature);
            return values;
        }

        public override string ToString()
        {
            var builder = new StringBuilder();

            builder.Append(base.ToString());

            // Empty fields are skipped, so a purchase with neither value prints just the base
            // text.
            if (!string.IsNullOrEmpty(PurchaseData))
            {
                builder.AppendFormat(", PurchaseData: {0}", PurchaseData);
            }
            if (!string.IsNullOrEmpty(PurchaseSignature))
            {
                builder.AppendFormat(", PurchaseSignature: {0}", PurchaseSignature);
            }

            return builder.ToString();
        }
    }
}
