/*
 * A typed producer that exposes its content and raises ContentReady with that value.
 */
using System;

namespace Evtero.Scene
{
    public interface IContentProducer<T> : IContentProducer
    {
        event Action<T> ContentReady;

        T Content { get; }
    }
}
