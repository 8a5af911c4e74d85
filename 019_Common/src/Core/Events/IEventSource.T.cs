/*
 * Minimal contract for adding and removing handlers that take one value.
 */
using System;

namespace Core.Events
{
    public interface IEventSource<T>
    {
        void Subscribe(Action<T> handler);

        void Unsubscribe(Action<T> handler);
    }
}
