using System;

namespace Browser.Ng.Exceptions
{
    /// <summary>A page of the in-app browser failed (the dialog could not load or was left with an error).</summary>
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
