/*
 * Another RemoteResourceException subtype with no members of its own; both constructors pass the
 * message and optional inner cause to the base.
 */
using System;

namespace RemoteResources
{
    public class RemoteResourceLowDiskSpaceException : RemoteResourceException
    {
        public RemoteResourceLowDiskSpaceException(string message) : base(message)
        {
        }

        public RemoteResourceLowDiskSpaceException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
