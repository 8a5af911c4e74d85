/*
 * Shared lifecycle for once-executes: Start resets the done flag and calls the subclass. OnDone
 * raises Done only once per start.
 */
using System;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public abstract class BaseOnceExecute : IOnceExecute
    {
        protected BaseOnceExecute(bool isInitial)
        {
            IsInitial = isInitial;
        }

        public bool IsInitial { get; private set; }

        public string SharedArea { get; set; }

        public bool IsDone { get; private set; }

        public event EventHandler Done;

        public void Start()
        {
            IsDone = false;
            StartCore();
        }

        protected abstract void StartCore();

        protected void OnDone()
        {
            // Repeated completion calls after the first are ignored until Start runs again.
            if (IsDone)
            {
                return;
            }

            IsDone = true;
            var handler = Done;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public virtual void Dispose()
        {
            // Dropping all subscribers means a disposed executor notifies no one.
            Done = null;
        }
    }
}
