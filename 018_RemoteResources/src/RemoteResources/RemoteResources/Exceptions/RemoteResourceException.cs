/*
 * Base exception for remote resource errors, carrying a message and optionally an inner cause.
 */
using System;

namespace RemoteResources
{
    public class RemoteResourceException : Exception
    {
        public RemoteResourceException(string message) : base(message)
        {
        }

        public RemoteResourceException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
