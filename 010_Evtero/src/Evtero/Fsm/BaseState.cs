using System.Collections.Generic;

namespace Evtero.Fsm
{
    /// <summary>A state that holds child states (one of them active at a time) and the transitions leaving it.</summary>
    public class BaseState : AbstractState
    {
        private readonly List<AbstractTransition> _transitions = new List<AbstractTransition>();

        public List<AbstractTransition> Transitions
        {
            get { return _transitions; }
        }

        /// <summary>The child entered with this state (the first child added unless set).</summary>
        public AbstractState InitialState { get; set; }

        /// <summary>The active child, if any.</summary>
        public AbstractState ActiveState { get; internal set; }

        public void AddState(AbstractState state)
        {
            state.Container = this;
            Children.Add(state);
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
