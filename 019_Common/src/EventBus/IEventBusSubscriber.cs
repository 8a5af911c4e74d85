/*
 * Declares subscribing a typed handler, with an optional filter, and returning a disposable.
 */
using System;

namespace EventBus
{
    public interface IEventBusSubscriber
    {
        IDisposable Subscribe<T>(string topic, string eventName, Action<T> handler, Func<T, bool> filter = null);
    }
}
