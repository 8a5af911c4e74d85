/*
 * An exception type for billing errors, built from a message and optionally the inner exception
 * behind it.
 */
namespace InAppPurchases.GooglePlay
{
    using System;

    public class BillingException : Exception
    {
        public BillingException(string message)
            : base(message)
        {
        }

        public BillingException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
