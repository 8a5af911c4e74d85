/*
 * Lets callers subscribe using channel wording by forwarding to the subscriber's own Subscribe<T>
 * with the same arguments.
 */
using System;

namespace EventBus
{
    public static class EventBusChannelExtensions
    {
        public static IDisposable Subscribe<T>(this IEventBusSubscriber subscriber, string channelName, string eventName, Action<T> handler)
        {
            return subscriber.Subscribe<T>(channelName, eventName, handler);
        }
    }
}
