/*
 * Messaging exception for conversion failures; Messenger catches exactly this type when parsing or
 * converting.
 */
using System;

namespace Messaging
{
    public class MessageConvertException : MessagingException
    {
        public MessageConvertException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}
