using System;

namespace Evtero.Graphics
{
    /// <summary>
    /// A resource disposed once: IsDisposed tells whether it has been, and Disposed is raised (once, after the resource
    /// let its own parts go) to those who keep something beside it, e.g. the stream a texture was read from.
    /// </summary>
    public abstract class DisposableResource : IDisposable
    {
        public event Action<DisposableResource> Disposed;

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            if (IsDisposed)
                return;

            Dispose(true);
            IsDisposed = true;
            GC.SuppressFinalize(this);

            var disposed = Disposed;
            Disposed = null;
            if (disposed != null)
                disposed(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
