/*
 * Gate whose WaitForAllow task is complete while showing is allowed. It starts allowed.
 * DisallowShowing swaps in a pending source only if the current one has finished. AllowShowing
 * completes the source and releases every waiter.
 */
using System.Threading.Tasks;
using Core.Utils;
using Evtero;

namespace BRITEVEX.Machines.LevelUp
{
    public class LevelUpPopupAllower : ILevelUpPopupAllower
    {
        private TaskCompletionSource<Unit> _allowTcs = new TaskCompletionSource<Unit>();

        public LevelUpPopupAllower()
        {
            _allowTcs.TrySetResult(Unit.Nothing);
        }

        public Task WaitForAllow
        {
            get { return _allowTcs.Task; }
        }

        public void DisallowShowing()
        {
            if (_allowTcs.Task.IsCompleted)
            {
                _allowTcs = new TaskCompletionSource<Unit>();
            }
        }

        public void AllowShowing()
        {
            _allowTcs.TrySetResult(Unit.Nothing);
        }
    }
}
