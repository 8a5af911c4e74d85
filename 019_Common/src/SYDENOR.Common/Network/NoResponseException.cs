using System;
using Core;

namespace SYDENOR.Common.Network
{
    public class NoResponseException : AppException
    {
        public readonly bool IsLocal;

        public NoResponseException(string message, bool isLocal) : base(message)
        {
            IsLocal = isLocal;
        }

        /// <summary>No answer because the device has no connection (as the Facebook decorators read a no-internet failure): local.</summary>
        public NoResponseException(string message, Exception inner) : this(message, inner, true)
        {
        }

        public NoResponseException(string message, Exception inner, bool isLocal) : base(message, inner)
        {
            IsLocal = isLocal;
        }
    }
}
