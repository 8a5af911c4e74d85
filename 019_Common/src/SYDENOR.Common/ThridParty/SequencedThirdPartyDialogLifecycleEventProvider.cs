using System;
using System.Threading.Tasks;
using Core.Utils;

namespace SYDENOR.Common.ThridParty
{
    // Keeps opening and closing in sequence over dialogs that overlap: opening passes on when the first dialog opens,
    // closing when the last one open has closed; a close without an open dialog is dropped.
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
                if (++_openDialogs > 1)
                    return TaskUtils.CompletedTask;
            }
            return DialogOpening.Fire();
        }

        private Task OnDialogClosed()
        {
            lock (_lock)
            {
                if (_openDialogs == 0 || --_openDialogs > 0)
                    return TaskUtils.CompletedTask;
            }
            return DialogClosed.Fire();
        }

        // Both the fade and the pause controller dispose the one they share: the second call does nothing.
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
