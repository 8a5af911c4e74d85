using System;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Core.Messaging
{
    public static class RoundMessageExtensions
    {
        /// <summary>
        /// Runs <paramref name="action"/> on the message (to set its values) and returns the same message, so a message
        /// can be made and filled in one expression (MiniGame277's form).
        /// </summary>
        public static T ApplyAction<T>(this T message, Action<T> action) where T : IRoundMessage
        {
            action(message);
            return message;
        }
    }
}
