using System;

namespace Evtero.Scene
{
    /// <summary>A producer of content of type T: Content is the current one, ContentReady gets each new one.</summary>
    public interface IContentProducer<T> : IContentProducer
    {
        event Action<T> ContentReady;

        T Content { get; }
    }
}
