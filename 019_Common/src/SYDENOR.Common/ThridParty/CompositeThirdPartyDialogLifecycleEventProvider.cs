/*
 * Merges several dialog lifecycle providers into one. When any provider fires DialogOpening or
 * DialogClosed, the matching event here fires, and its task is returned. Dispose detaches from
 * every provider, and only once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Utils;

namespace SYDENOR.Common.ThridParty
{
    public class CompositeThirdPartyDialogLifecycleEventProvider : IThirdPartyDialogLifecycleEventProvider
    {
        private readonly IReadOnlyList<IThirdPartyDialogLifecycleEventProvider> _providers;
        private bool _disposed;

        public CompositeThirdPartyDialogLifecycleEventProvider(IEnumerable<IThirdPartyDialogLifecycleEventProvider> providers)
        {
            // Copied into a list so that Dispose unsubscribes from exactly the providers
            // subscribed here.
            _providers = providers.ToList();
            foreach (var provider in _providers)
            {
                provider.DialogOpening.Fired += OnDialogOpening;
                provider.DialogClosed.Fired += OnDialogClosed;
            }
        }

        public AsyncEvent DialogOpening { get; } = new AsyncEvent();

        public AsyncEvent DialogClosed { get; } = new AsyncEvent();

        private Task OnDialogOpening()
        {
            return DialogOpening.Fire();
        }

        private Task OnDialogClosed()
        {
            return DialogClosed.Fire();
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;

            // Providers are only unsubscribed, not disposed, and a second Dispose call returns
            // early.
            foreach (var provider in _providers)
            {
                provider.DialogOpening.Fired -= OnDialogOpening;
                provider.DialogClosed.Fired -= OnDialogClosed;
            }
        }
    }
}
