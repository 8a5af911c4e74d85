namespace Evtero.Fsm
{
    /// <summary>
    /// A state of a <see cref="StateMachine"/>: entering it runs its EnterAction on the machine's frames
    /// (Entering, then Entered when the action is done); leaving it raises Exited. It is an
    /// <see cref="Evtero.States.AbstractState"/> (id, children, enter action, events, status), so it can also be
    /// the target of the Evtero.States transitions.
    /// </summary>
    public abstract class AbstractState : Evtero.States.AbstractState
    {
        /// <summary>The state holding this one in this machine's tree.</summary>
        internal BaseState Container { get; set; }

        public bool IsActive { get; internal set; }

        /// <summary>The machine at the root of this state's tree.</summary>
        public new StateMachine StateMachine
        {
            get
            {
                AbstractState state = this;
                while (state.Container != null)
                    state = state.Container;
                return state as StateMachine;
            }
        }

        /// <summary>This state or the first of its descendants (depth first) with the id.</summary>
        public new AbstractState FindStateById(FastString id)
        {
            return base.FindStateById(id) as AbstractState;
        }

        internal void RaiseEntering()
        {
            IsActive = true;
            OnEntering(null);
        }

        internal void RaiseEntered()
        {
            OnEntered(null);
        }

        internal void RaiseExited()
        {
            IsActive = false;
            OnExit(null);
        }
    }
}
