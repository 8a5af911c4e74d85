/*
 * Carries the result of a purchases query: either an error code with an optional exception and no
 * item lists, or an OK result holding the purchased and failed products.
 */
using System;
using System.Collections.Generic;

namespace InAppPurchases.GooglePlay.Model
{
    public class GetPurchasesResponse : BillingResponse
    {
        private readonly List<PurchaseProduct> _purchasedItems;

        private readonly List<PurchaseProduct> _failedItems;

        public GetPurchasesResponse(BillingResponseCode responseCode, Exception exception = null)
            : base(responseCode, exception)
        {
        }

        /// <summary>
        /// Always reports OK. The lists are stored as given, not copied, and nothing checks them
        /// for null.
        /// </summary>
        public GetPurchasesResponse(List<PurchaseProduct> purchasedItems, List<PurchaseProduct> failedItems) 
            : base(BillingResponseCode.OK, null)
        {
            _purchasedItems = purchasedItems;
            _failedItems = failedItems;
        }

        public List<PurchaseProduct> PurchasedItems
        {
            get
            {
                return _purchasedItems;
            }
        }

        public List<PurchaseProduct> FailedItems
        {
            get
            {
                return _failedItems;
            }
        }
    }
}
