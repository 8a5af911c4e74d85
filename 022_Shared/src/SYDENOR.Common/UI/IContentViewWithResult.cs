/*
 * Adds to content views a Closed event that carries OperationResult<T> and a DoClose(T) call.
 */
using Evtero.Scene.V3;
using Core;
using SYDENOR.Common.Navigation;
using System;

namespace SYDENOR.Common.UI
{
    public interface IContentViewWithResult<T, out TScene> : IContentView<TScene>, ICancellable, IDisposable
        where TScene: AbstractNode
    {
        event Action<OperationResult<T>> Closed;

        void DoClose(T result);
    }

    /// <summary>
    /// This form fixes the scene type to AbstractNode, so callers need to give only the result
    /// type.
    /// </summary>
    public interface IContentViewWithResult<T> : IContentView<AbstractNode>, ICancellable, IDisposable
    {
        event Action<OperationResult<T>> Closed;
        void DoClose(T result);
    }
}
