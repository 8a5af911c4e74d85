/*
 * Disposes a fixed set of disposables once. The swap to null makes later or concurrent Dispose
 * calls do nothing, and null entries are skipped.
 */
using System;

namespace Core.Utils
{
    public class CompositeDisposable : IDisposable
    {
        private IDisposable[] _disposables;

        public CompositeDisposable(params IDisposable[] disposables)
        {
            _disposables = disposables;
        }

        public void Dispose()
        {
            var disposables = System.Threading.Interlocked.Exchange(ref _disposables, null);
            if (disposables == null) return;
            foreach (var disposable in disposables)
            {
                disposable?.Dispose();
            }
        }
    }
}
