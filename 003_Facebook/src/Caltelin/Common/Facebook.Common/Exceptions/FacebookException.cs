/*
 * Base exception type. The wrapping constructor reuses the inner exception's message and keeps it
 * as InnerException.
 */
using System;

namespace Facebook.Common.Exceptions
{
    public class FacebookException : Exception
    {
        public FacebookException()
        {
        }

        public FacebookException(string message) : base(message)
        {
        }

        public FacebookException(Exception ex) : base(ex.Message, ex)
        {
        }
    }
}
