/*
 * Enters a state only while a given source state is active.
 */
using Evtero.States;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public class StateFromOnceExecute : StateOnceExecute
    {
        private readonly StateMachine _stateMachine;
        private readonly State _fromState;

        public StateFromOnceExecute(StateMachine stateMachine, State state, State fromState, bool loop, bool isInitial, int iterations = 1)
            : base(stateMachine, state, loop, isInitial, iterations)
        {
            _stateMachine = stateMachine;
            _fromState = fromState;
        }

        protected override void StartCore()
        {
            // If the source state is not among the active states, nothing is posted and the step
            // finishes at once.
            if (!_stateMachine.ActiveStates.Contains(_fromState))
            {
                OnDone();
                return;
            }

            base.StartCore();
        }
    }
}
