/*
 * Runs an action on a round message and returns the same message, so setup calls can be chained
 * inline.
 */
using System;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Core.Messaging
{
    public static class RoundMessageExtensions
    {
        public static T ApplyAction<T>(this T message, Action<T> action) where T : IRoundMessage
        {
            action(message);
            return message;
        }
    }
}
