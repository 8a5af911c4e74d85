using System;
using Evtero.Actions;
using Evtero.Events;

namespace BRITEVEX.AnimationActions.StateMachine
{
    /// <summary>Sends the state's name to the machine (a stopped machine is resumed first when asked) and is done at once.</summary>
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

        /// <summary>The same on an older scene object's machine (Evtero.States), as the data-driven mini games' popups name it.</summary>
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
            var machine = _source.Get();
            if (machine == null)
            {
                // An older machine has no pause to resume from: the event is posted to it as it runs.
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
