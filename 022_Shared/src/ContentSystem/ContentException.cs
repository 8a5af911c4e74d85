using System;

namespace ContentSystem
{
    // Raised when a content asset (a scene, a settings or locale file) can't be found or read.
    public class ContentException : Exception
    {
        public ContentException(string message) : base(message)
        {
        }

        public ContentException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
