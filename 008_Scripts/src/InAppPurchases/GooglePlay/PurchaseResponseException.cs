/*
 * Billing exception for a failed purchase result. It carries the Android intent and activity
 * result that came back, with an optional inner exception.
 */
using System;
using Android.App;
using Android.Content;

namespace InAppPurchases.GooglePlay
{
    public class PurchaseResponseException : BillingException
    {
        public PurchaseResponseException(string message, Intent intent, Result result)
            : base(message)
        {
            Intent = intent;
            Result = result;
        }

        public PurchaseResponseException(string message, Intent intent, Result result, Exception inner)
            : base(message, inner)
        {
            Intent = intent;
            Result = result;
        }

        public Intent Intent { get; private set; }
        public Result Result { get; private set; }
    }
}
