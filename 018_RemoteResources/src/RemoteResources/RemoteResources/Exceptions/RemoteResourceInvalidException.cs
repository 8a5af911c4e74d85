/*
 * Subtype of RemoteResourceException that adds only a distinct type to catch on; both constructors
 * forward message and cause.
 */
using System;

namespace RemoteResources
{
    public class RemoteResourceInvalidException : RemoteResourceException
    {
        public RemoteResourceInvalidException(string message) : base(message)
        {
        }

        public RemoteResourceInvalidException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
