/*
 * Wraps an inner interval action that a subclass builds. Build runs on the first Begin, and its
 * result is cached for later Begins. Begin, End, Update and Finished all forward to that inner
 * action, and a null result from Build makes the action count as finished at once.
 */
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public abstract class BaseAction : AbstractIntervalAction
    {
        private AbstractAction _action;

        protected abstract AbstractIntervalAction Build();
    
        public override void Begin()
        {
            _action = _action ?? Build();

            base.Begin();

            if (_action != null)
            {
                _action.Begin();  
            }
        
        }

        /// <summary>
        /// The inner End runs before base End, the reverse of Begin, where base goes first.
        /// </summary>
        public override void End()
        {
            if (_action != null)
            {
                _action.End();
            }

            base.End();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            if (_action == null)
            {
                return;
            }
            // Only the last-update time is passed to the inner Step; elapsedtime is not used.
            _action.Step(lastupdatetime);
        }

        protected override bool Finished()
        {
            return (_action == null || _action.IsDone);
        }
    }
}
