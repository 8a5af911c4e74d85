using System;
using EventBus.Events.Data;

namespace EventBus.Serializable
{
    /// <summary>
    /// An event bus that delivers events whose data another module published as an IFastSerializable's dictionary,
    /// read back as the subscriber's own type (EventBusService is one).
    /// </summary>
    public interface IEventBusDeserializableSubscriber
    {
        IDisposable SubscribeDeserializableData<T>(string topic, string eventName, Action<T> handler)
            where T : IFastDeserializable, new();
    }
}
