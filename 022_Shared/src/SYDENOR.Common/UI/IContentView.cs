/*
 * Cancellable, disposable view that exposes its content node, an Opened event and a DoOpen call;
 * it is covariant in the scene type.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.Navigation;
using System;

namespace SYDENOR.Common.UI
{
    public interface IContentView<out TScene> : ICancellable, IDisposable
        where TScene: AbstractNode
    {
        TScene Content { get; }

        event Action Opened;

        void DoOpen();
    }
}
