using System;

namespace EventBus
{
    /// <summary>The subscribe form other versions call with the topic named channelName (ShareGiftController).</summary>
    public static class EventBusChannelExtensions
    {
        public static IDisposable Subscribe<T>(this IEventBusSubscriber subscriber, string channelName, string eventName, Action<T> handler)
        {
            return subscriber.Subscribe<T>(channelName, eventName, handler);
        }
    }
}
