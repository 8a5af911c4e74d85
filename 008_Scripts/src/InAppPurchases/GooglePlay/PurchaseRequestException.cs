/*
 * Billing exception for a failed purchase request. Only one constructor keeps the Android response
 * bundle; with the other two, Response stays null.
 */
using System;
using Android.OS;

namespace InAppPurchases.GooglePlay
{
    public class PurchaseRequestException : BillingException
    {
        public PurchaseRequestException(string message)
            : base(message)
        {
        }

        public PurchaseRequestException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public PurchaseRequestException(string message, Bundle response)
            : base(message)
        {
            Response = response;
        }

        public Bundle Response { get; private set; }
    }
}
