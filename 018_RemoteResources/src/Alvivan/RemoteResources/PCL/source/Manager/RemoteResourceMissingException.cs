/*
 * Defines a RemoteResourceException subtype, with message and inner-exception constructors that
 * pass straight to the base class.
 */
using System;

namespace RemoteResources
{
    public class RemoteResourceMissingException : RemoteResourceException
    {
        public RemoteResourceMissingException(string message)
            : base(message)
        {
        }

        public RemoteResourceMissingException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
