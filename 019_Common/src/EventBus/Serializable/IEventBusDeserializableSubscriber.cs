/*
 * Declares subscribing a handler for a type that is IFastDeserializable and has a parameterless
 * constructor.
 */
using System;
using EventBus.Events.Data;

namespace EventBus.Serializable
{
    public interface IEventBusDeserializableSubscriber
    {
        IDisposable SubscribeDeserializableData<T>(string topic, string eventName, Action<T> handler)
            where T : IFastDeserializable, new();
    }
}
