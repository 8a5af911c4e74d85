/*
 * An application exception for a missing response, carrying a flag that records whether the
 * failure was local.
 */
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

        /// <summary>
        /// When only an inner exception is given, IsLocal is set to true.
        /// </summary>
        public NoResponseException(string message, Exception inner) : this(message, inner, true)
        {
        }

        public NoResponseException(string message, Exception inner, bool isLocal) : base(message, inner)
        {
            IsLocal = isLocal;
        }
    }
}
