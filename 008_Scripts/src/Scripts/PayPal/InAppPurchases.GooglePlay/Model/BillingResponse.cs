/*
 * Immutable result of a billing call: a response code plus an optional exception, which is null
 * when the caller gives none.
 */
using System;
using Android.OS;
using Java.Util;

namespace InAppPurchases.GooglePlay.Model
{
    /// <summary>
    /// Subclasses pass either an error code here, or OK together with their own payload.
    /// </summary>
    public class BillingResponse
    {
        private readonly BillingResponseCode _responseCode;

        private readonly Exception _exception;

        public BillingResponse(BillingResponseCode responseCode, Exception exception = null)
        {
            _responseCode = responseCode;
            _exception = exception;
        }

        public BillingResponseCode ResponseCode
        {
            get
            {
                return _responseCode;
            }
        }

        public Exception Exception
        {
            get
            {
                return _exception;
            }
        }
    }
}
