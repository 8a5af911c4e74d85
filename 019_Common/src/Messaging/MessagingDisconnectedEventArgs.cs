/*
 * Event data for a lost connection: a reason and an optional exception. ToString gives the reason
 * alone, or the reason, a colon and the exception message; for example, reason "closed" with
 * message "timeout" prints "closed: timeout".
 */
using System;

namespace Messaging
{
    public sealed class MessagingDisconnectedEventArgs : EventArgs
    {
        public MessagingDisconnectedEventArgs(string reason, Exception exception = null)
        {
            Reason = reason;
            Exception = exception;
        }

        public string Reason { get; }

        public Exception Exception { get; }

        public override string ToString()
        {
            return Exception == null ? Reason : Reason + ": " + Exception.Message;
        }
    }
}
