/*
 * Fires a named transition on a state machine and reports done immediately, without waiting for
 * the transition's effects.
 */
using Evtero;
using Evtero.Events;
using Evtero.States;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public class TransitionOnceExecute : BaseOnceExecute
    {
        private readonly StateMachine _stateMachine;
        private readonly FastString _transitionId;

        public TransitionOnceExecute(StateMachine stateMachine, string transitionId, bool isInitial)
            : base(isInitial)
        {
            _stateMachine = stateMachine;
            // The id is converted to FastString once here, not on every start.
            _transitionId = (FastString)transitionId;
        }

        protected override void StartCore()
        {
            _stateMachine.PostEvent(new ParamEvent<FastString>(_transitionId));
            OnDone();
        }
    }
}
