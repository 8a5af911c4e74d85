/*
 * Result of a connect attempt; it is successful exactly when no exception is stored, which the
 * default argument gives.
 */
using System;

namespace Messaging
{
    public sealed class MessagingConnectResult
    {
        public MessagingConnectResult(Exception exception = null)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public bool IsSuccessful => Exception == null;
    }
}
