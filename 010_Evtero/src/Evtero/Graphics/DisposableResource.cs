/*
 * Base for disposable objects: Dispose runs the subclass cleanup once, marks the object disposed
 * and then notifies the Disposed listeners.
 */
using System;

namespace Evtero.Graphics
{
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

            // Listeners are detached before they are invoked, so each handler runs at most once.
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
