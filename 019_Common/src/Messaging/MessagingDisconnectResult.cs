/*
 * Result of a disconnect attempt; it is successful exactly when no exception is stored, which the
 * default argument gives.
 */
using System;

namespace Messaging
{
    public sealed class MessagingDisconnectResult
    {
        public MessagingDisconnectResult(Exception exception = null)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public bool IsSuccessful => Exception == null;
    }
}
