/*
 * Carries the result of a SKU details query: either an OK result with its detail list, or an error
 * code and optional exception, in which case SkuDetails is null.
 */
using System;
using System.Collections.Generic;

namespace InAppPurchases.GooglePlay.Model
{
    public class GetSkuDetailsResponse : BillingResponse
    {
        private readonly List<SkuDetail> _skuDetails;

        public GetSkuDetailsResponse(List<SkuDetail> skuDetails)
            : base(BillingResponseCode.OK, null)
        {
            _skuDetails = skuDetails;
        }

        public GetSkuDetailsResponse(BillingResponseCode responseCode, Exception exception = null)
            : base(responseCode, exception)
        {
        }

        public List<SkuDetail> SkuDetails
        {
            get
            {
                return _skuDetails;
            }
        }
    }
}
