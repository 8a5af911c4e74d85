namespace Evtero.States
{
    /// <summary>
    /// Finite state machine's final state. No event can leave this state.
    /// </summary>
    public class FinalState : AbstractState
    {
        public FinalState()
        {
        }

        /// <param name="parent">Parent state.</param>
        public FinalState(State parent)
            : base(parent)
        {
        }
    }
}
