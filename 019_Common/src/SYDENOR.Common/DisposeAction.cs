using System;

namespace SYDENOR.Common
{
    /// <summary>Runs the given action when disposed (ObservableCollection's reentrancy block: the block ends), once.</summary>
    public class DisposeAction : IDisposable
    {
        private Action _action;

        public DisposeAction(Action action)
        {
            _action = action;
        }

        public void Dispose()
        {
            System.Threading.Interlocked.Exchange(ref _action, null)?.Invoke();
        }
    }
}
