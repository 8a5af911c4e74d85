/*
 * Extends the general state type with the bookkeeping the state machine needs: a link to the
 * containing composite state, an active flag, and internal hooks that the machine calls on enter
 * and exit. The owning StateMachine is found by following Container links upward.
 */
namespace Evtero.Fsm
{
    public abstract class AbstractState : Evtero.States.AbstractState
    {
        internal BaseState Container { get; set; }

        public bool IsActive { get; internal set; }

        public new StateMachine StateMachine
        {
            get
            {
                AbstractState state = this;
                while (state.Container != null)
                    state = state.Container;
                // Returns null when the topmost container is not a StateMachine, for example when
                // the state was never added to a machine.
                return state as StateMachine;
            }
        }

        public new AbstractState FindStateById(FastString id)
        {
            return base.FindStateById(id) as AbstractState;
        }

        internal void RaiseEntering()
        {
            // The flag is set before the callback runs, so entering handlers already see the state
            // as active.
            IsActive = true;
            OnEntering(null);
        }

        internal void RaiseEntered()
        {
            OnEntered(null);
        }

        internal void RaiseExited()
        {
            // The flag is cleared before OnExit runs, so exit handlers already see the state as
            // inactive.
            IsActive = false;
            OnExit(null);
        }
    }
}
