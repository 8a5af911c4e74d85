/*
 * Billing exception for a bad SKU detail response; both constructors keep the response bundle, and
 * one also keeps an inner exception.
 */
using System;
using Android.OS;

namespace InAppPurchases.GooglePlay
{
    public class SkuDetailResponseException : BillingException
    {
        public SkuDetailResponseException(string message, Bundle response)
            : base(message)
        {
            Response = response;
        }

        public SkuDetailResponseException(string message, Bundle response, Exception inner)
            : base(message, inner)
        {
            Response = response;
        }

        public Bundle Response { get; private set; }
    }
}
