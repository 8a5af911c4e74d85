/*
 * Application exception for machine resources that could not be built or found.
 */
using System;
using Core;

namespace BRITEVEX.Machines.Resources
{
    public class ResourceMissingException : AppException
    {
        public ResourceMissingException(string message)
            : base(message) { }

        public ResourceMissingException(string message, Exception inner)
            : base(message, inner) { }
    }
}
