using System;

namespace Core.Events
{
    /// <summary>An event with an argument that handlers subscribe to and unsubscribe from (EventSource&lt;T&gt; is one).</summary>
    public interface IEventSource<T>
    {
        void Subscribe(Action<T> handler);

        void Unsubscribe(Action<T> handler);
    }
}
