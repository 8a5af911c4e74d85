/*
 * Base exception for messaging errors, with or without an inner exception.
 */
using System;

namespace Messaging
{
    public class MessagingException : Exception
    {
        public MessagingException(string message) : base(message)
        { }

        public MessagingException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}
