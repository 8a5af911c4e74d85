/*
 * Base for time-driven actions. Begin resets the elapsed time and arms the action. Each Step
 * scales the raw delta by TimeScale and passes the new total and the scaled delta to the subclass
 * Update. It then stores the total and, once the subclass Finished check holds, marks the action
 * done and raises Done. End forces that completion without another Update.
 */
using System;

namespace Evtero.Actions
{
    public abstract class AbstractAction
    {
        protected float Elapsed;
        /// <summary>
        /// Starts true, so Step does nothing until Begin clears it.
        /// </summary>
        private bool _isDone = true;
        public FastString Id;
 		public float TimeScale;

        public event Action Beginning;
        public event Action Done;

        protected AbstractAction()
        {
            TimeScale = 1.0f;
        }

		public float ElapsedTime
		{
            get { return Elapsed; }
		}

        public void Step(float time)
        {
            if (!_isDone)
            {
                // Example: TimeScale 0.5 and time 20 give a delta of 10 added to Elapsed.
                float nextElapsed = Elapsed + time * TimeScale;
                // Update runs before Elapsed is assigned, so inside Update the field still holds
                // the previous total.
                Update(nextElapsed, time * TimeScale);
                Elapsed = nextElapsed;
                if (Finished())
                {
                    _isDone = true;
                    if (Done != null)
                    {
                        Done();
                    }
                }
            }
        }

        public virtual void Begin()
        {
            Elapsed = 0;
            _isDone = false;
            if (Beginning != null)
            {
                Beginning();
            }
        }

        public virtual void End()
        {
            if (!_isDone)
            {
                _isDone = true;
                if (Done != null)
                {
                    Done();
                }

            }
        }

        public bool IsDone
        {
            get 
            {
                // While still armed, this reports the subclass Finished check, which can be true
                // before Step has raised Done.
                if (_isDone)
                {
                    return _isDone;
                }
                return Finished();
            }
        }

        protected abstract void Update(float elapsedtime, float lastupdatetime);

        protected abstract bool Finished();
    }
}
