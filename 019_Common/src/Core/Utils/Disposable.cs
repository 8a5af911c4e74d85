/*
 * Runs the given action on the first Dispose only, even across threads; a null action does
 * nothing.
 */
using System;

namespace Core.Utils
{
    public class Disposable : IDisposable
    {
        private Action _action;

        public Disposable(Action action)
        {
            _action = action;
        }

        public void Dispose()
        {
            System.Threading.Interlocked.Exchange(ref _action, null)?.Invoke();
        }
    }
}
