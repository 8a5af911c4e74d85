using System;

namespace EventBus
{
    public interface IEventBusSubscriber
    {
        /// <summary>Delivers every event published on topic/eventName whose data is a T (and passes the filter) until the result is disposed.</summary>
        IDisposable Subscribe<T>(string topic, string eventName, Action<T> handler, Func<T, bool> filter = null);
    }
}
