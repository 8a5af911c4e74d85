/*
 * Messaging exception for an unauthorized failure, carrying a settable session id alongside the
 * message and inner exception.
 */
using System;
using Messaging;

namespace BRITEVEX.Messaging
{
    public class MessagingUnauthorizedException : MessagingException
    {
        public MessagingUnauthorizedException(string message, Exception innerException) : base(message, innerException)
        { }

        public string SessionId { get; set; }
    }
}
