/*
 * Exception raised by the content system when a content node or scene cannot be found; the second
 * constructor also carries the error that caused it.
 */
using System;

namespace ContentSystem
{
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
