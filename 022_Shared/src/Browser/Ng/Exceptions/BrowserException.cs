/*
 * Base exception for browser failures, with one constructor taking a message and one taking a
 * message plus an inner exception.
 */
using System;

namespace Browser.Ng.Exceptions
{
    public class BrowserException : Exception
    {
        public BrowserException(string message) : base(message)
        {
        }

        public BrowserException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
