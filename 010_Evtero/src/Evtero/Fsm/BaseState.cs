/*
 * Composite state that holds child states and outgoing transitions. Adding a child or a transition
 * sets its back-reference, so the machine can navigate upward.
 */
using System.Collections.Generic;

namespace Evtero.Fsm
{
    public class BaseState : AbstractState
    {
        private readonly List<AbstractTransition> _transitions = new List<AbstractTransition>();

        public List<AbstractTransition> Transitions
        {
            get { return _transitions; }
        }

        public AbstractState InitialState { get; set; }

        /// <summary>
        /// Set by the StateMachine as it enters and exits children; it is null while no child is
        /// active.
        /// </summary>
        public AbstractState ActiveState { get; internal set; }

        public void AddState(AbstractState state)
        {
            state.Container = this;
            Children.Add(state);
            // The first child added becomes the initial state, unless an initial state was already
            // set.
            if (InitialState == null)
                InitialState = state;
        }

        public void AddTransition(AbstractTransition transition)
        {
            transition.SourceState = this;
            _transitions.Add(transition);
        }
    }
}
