/*
 * Waits for a task and finishes once it completes; a null task finishes at once. A faulted task
 * rethrows its innermost exception from Finished, keeping the original stack trace. A canceled
 * task simply finishes.
 */
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace BRITEVEX.AnimationActions
{
    public class WaitTaskAction : AbstractIntervalAction
    {
        private readonly Task _task;

        public WaitTaskAction(Task task)
        {
            _task = task;
        }

        protected override bool Finished()
        {
            if (_task == null)
                return true;
            if (_task.IsFaulted && _task.Exception != null)
                ExceptionDispatchInfo.Capture(_task.Exception.GetBaseException()).Throw();
            return _task.IsCompleted;
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
        }
    }
}
