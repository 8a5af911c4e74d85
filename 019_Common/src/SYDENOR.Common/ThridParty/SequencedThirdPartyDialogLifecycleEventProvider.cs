/*
 * Collapses nested dialog events from one provider into a single outer pair by counting open
 * dialogs under a lock. Opening fires only when the count goes from 0 to 1, and closing fires only
 * when it drops back to 0. Disposing this object also disposes the wrapped provider.
 */
using System.Threading.Tasks;
using Core.Utils;

namespace SYDENOR.Common.ThridParty
{
    public class SequencedThirdPartyDialogLifecycleEventProvider : IThirdPartyDialogLifecycleEventProvider
    {
        private readonly IThirdPartyDialogLifecycleEventProvider _provider;
        private readonly object _lock = new object();
        private int _openDialogs;
        private bool _disposed;

        public SequencedThirdPartyDialogLifecycleEventProvider(IThirdPartyDialogLifecycleEventProvider provider)
        {
            _provider = provider;
            _provider.DialogOpening.Fired += OnDialogOpening;
            _provider.DialogClosed.Fired += OnDialogClosed;
        }

        public AsyncEvent DialogOpening { get; } = new AsyncEvent();

        public AsyncEvent DialogClosed { get; } = new AsyncEvent();

        private Task OnDialogOpening()
        {
            lock (_lock)
            {
                // Example: open, open, close, close fires DialogOpening on the first open and
                // DialogClosed on the last close only.
                if (++_openDialogs > 1)
                    return TaskUtils.CompletedTask;
            }
            // Fired outside the lock, so handlers never run while the lock is held.
            return DialogOpening.Fire();
        }

        private Task OnDialogClosed()
        {
            lock (_lock)
            {
                // A close with no open dialogs is ignored, which keeps the count from going
                // negative.
                if (_openDialogs == 0 || --_openDialogs > 0)
                    return TaskUtils.CompletedTask;
            }
            return DialogClosed.Fire();
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;

            _provider.DialogOpening.Fired -= OnDialogOpening;
            _provider.DialogClosed.Fired -= OnDialogClosed;
            _provider.Dispose();
        }
    }
}
