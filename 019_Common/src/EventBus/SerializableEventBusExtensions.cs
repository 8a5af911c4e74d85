/*
 * Adds serialized publishing and converted subscribing on top of the plain event bus.
 * SerializeAndPublish publishes whatever data.Serialize() returns. SubscribeDeserializableData
 * subscribes for any object and calls the handler only when FastData.TryConvert produces a T;
 * otherwise it logs a warning naming the topic, event and received type, and the handler is not
 * called.
 */
using System;
using EventBus.Events.Data;
using XLog;

namespace EventBus
{
    public static class SerializableEventBusExtensions
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("EventBus");

        public static void SerializeAndPublish(this IEventBusPublisher publisher, string topic, string eventName, IFastSerializable data)
        {
            publisher.Publish(topic, eventName, data.Serialize());
        }

        public static IDisposable SubscribeDeserializableData<T>(this IEventBusSubscriber subscriber, string topic, string eventName, Action<T> handler)
            where T : IFastDeserializable, new()
        {
            return subscriber.Subscribe<object>(topic, eventName, data =>
            {
                T value;
                if (FastData.TryConvert(data, out value))
                {
                    handler(value);
                }
                else
                {
                    Log.Warn($"{topic}/{eventName}: {data?.GetType()} can't be read as {typeof(T)}");
                }
            });
        }
    }
}
