/*
 * Exception carrying an ExceptionType category alongside its message for chat failures.
 */
using System;

namespace VipChat.Service
{
    public class VipChatException : Exception
    {
        public VipChatException(ExceptionType type, string message)
            : base(message)
        {
            Type = type;
        }

        public ExceptionType Type { get; protected set; }
    }
}
