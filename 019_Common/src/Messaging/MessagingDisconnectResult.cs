using System;

namespace Messaging
{
    /// <summary>The end of a disconnect: successful unless it carries the error that stopped it.</summary>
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
