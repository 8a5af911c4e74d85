/*
 * Disposable, read-only holder of a view, covariant in TView, exposing a DisposeToken.
 */
using System;
using System.Threading;

namespace SYDENOR.Common.UI.ViewContext
{
    public interface IViewContext<out TView> : IDisposable
    {
        TView View { get; }

        CancellationToken DisposeToken { get; }
    }
}
