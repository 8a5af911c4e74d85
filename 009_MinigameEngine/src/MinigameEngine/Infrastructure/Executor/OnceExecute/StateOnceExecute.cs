/*
 * Moves a state machine into one state by posting an event carrying the state's id. It reports
 * done when the state's enter action completes, and it can repeat the entry a set number of times
 * and loop.
 */
using Evtero;
using Evtero.Events;
using Evtero.States;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public class StateOnceExecute : BaseOnceExecute
    {
        private readonly StateMachine _stateMachine;
        private readonly State _state;
        private readonly bool _loop;
        private readonly int _iterations;
        private int _left;
        private AbstractIntervalAction _enterAction;
        private bool _disposed;

        public StateOnceExecute(StateMachine stateMachine, State state, bool loop, bool isInitial, int iterations = 1)
            : base(isInitial)
        {
            _stateMachine = stateMachine;
            _state = state;
            _loop = loop;
            // Counts below one are raised to one, so 0 or -2 still enter once.
            _iterations = iterations < 1 ? 1 : iterations;
        }

        protected override void StartCore()
        {
            _left = _iterations;
            Enter();
        }

        private void Enter()
        {
            _enterAction = _state.EnterAction;
            if (_enterAction != null)
            {
                _enterAction.Done += OnEntered;
            }

            _stateMachine.PostEvent(new ParamEvent<FastString>(_state.Id));

            // Without an enter action there is nothing to wait for, so the step finishes right
            // after posting and neither repeats nor loops.
            if (_enterAction == null)
            {
                OnDone();
            }
        }

        private void OnEntered()
        {
            _enterAction.Done -= OnEntered;
            if (_disposed)
            {
                return;
            }

            // With three iterations the state is entered three times and Done fires after the
            // third. When looping, the count restarts, but later cycles raise no new Done because
            // IsDone stays set.
            if (--_left > 0)
            {
                Enter();
                return;
            }

            OnDone();
            if (_loop)
            {
                _left = _iterations;
                Enter();
            }
        }

        public override void Dispose()
        {
            _disposed = true;
            if (_enterAction != null)
            {
                _enterAction.Done -= OnEntered;
            }
            base.Dispose();
        }
    }
}
