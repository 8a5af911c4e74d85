/*
 * Zero-duration action that moves a state machine to a named state when it begins. It accepts a
 * getter for either of two state machine types, and the getter is called at Begin, so it sees the
 * machine current at that moment.
 */
using System;
using Evtero.Events;

namespace BRITEVEX.AnimationActions.StateMachine
{
    public class ChangeStateAction : AbstractIntervalAction
    {
        private readonly string _state;
        private readonly StateMachineSource _source;
        private readonly bool _resume;

        public ChangeStateAction(string state, Func<Evtero.Fsm.StateMachine> stateMachine, bool resume = false)
        {
            _state = state;
            _source = new StateMachineSource(stateMachine);
            _resume = resume;
            Duration = 0;
        }

        public ChangeStateAction(string state, Func<Evtero.States.StateMachine> stateMachine, bool resume = false)
        {
            _state = state;
            _source = new StateMachineSource(stateMachine);
            _resume = resume;
            Duration = 0;
        }

        public override void Begin()
        {
            base.Begin();
            // Get returns only the Fsm machine. When that is null, SendState falls back to the
            // older machine and posts the state there; resume is never applied to the older
            // machine, and with neither machine nothing happens.
            var machine = _source.Get();
            if (machine == null)
            {
                _source.SendState(_state);
                return;
            }
            if (_resume)
                machine.Resume();
            machine.SendEvent(new ParamEvent<string>(_state));
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
        }
    }
}
