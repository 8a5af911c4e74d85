/*
 * Disposable round component bound to a scene object, switched on or off through a write-only flag
 * and handed messages one at a time.
 */
using System;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IRoundComponent : IDisposable
    {
        SceneObject Source { get; }

        bool Enable { set; }

        void ProceedMessage(IMessageCore message);
    }
}
