using System;

namespace Messaging
{
    /// <summary>The end of a connect attempt: successful unless it carries the error that stopped it.</summary>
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
