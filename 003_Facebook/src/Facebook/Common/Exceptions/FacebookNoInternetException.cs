/*
 * A FacebookException subtype adding no state; both constructors just pass a status code or inner
 * exception to the base.
 */
using System;

namespace Facebook.Common.Exceptions
{
    public class FacebookNoInternetException : FacebookException
    {
        public FacebookNoInternetException(string statusCode) : base(statusCode)
        {
        }

        public FacebookNoInternetException(Exception ex) : base(ex)
        {
        }

    }
}
