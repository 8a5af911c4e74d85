using System;
using System.Threading;

namespace SYDENOR.Common.UI.ViewContext
{
    /// <summary>A view context over a view node of type <typeparamref name="TView"/>: its token is cancelled when the context is disposed.</summary>
    public interface IViewContext<out TView> : IDisposable
    {
        TView View { get; }

        CancellationToken DisposeToken { get; }
    }
}
