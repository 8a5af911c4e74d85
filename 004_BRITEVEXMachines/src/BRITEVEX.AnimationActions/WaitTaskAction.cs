using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Evtero.Actions;

namespace BRITEVEX.AnimationActions
{
    /// <summary>Waits for the task: done once it has completed; a task that failed throws its error on the frame that sees it.</summary>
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
