/*
 * Holds a getter for one of two state machine kinds, chosen by constructor, and calls it each time
 * a machine is needed. GetRoot and SendState use the Fsm machine when its getter returns one and
 * fall back to the older machine otherwise.
 */
using System;
using Evtero;
using Evtero.Events;

namespace BRITEVEX.AnimationActions.StateMachine
{
    public class StateMachineSource
    {
        private readonly Func<Evtero.Fsm.StateMachine> _getter;

        private readonly Func<Evtero.States.StateMachine> _olderGetter;

        public StateMachineSource(Func<Evtero.Fsm.StateMachine> getter)
        {
            _getter = getter;
        }

        public StateMachineSource(Func<Evtero.States.StateMachine> getter)
        {
            _olderGetter = getter;
        }

        public Evtero.Fsm.StateMachine Get()
        {
            return _getter != null ? _getter() : null;
        }

        public Evtero.States.StateMachine GetOlder()
        {
            return _olderGetter != null ? _olderGetter() : null;
        }

        public Evtero.States.AbstractState GetRoot()
        {
            var machine = Get();
            // The Fsm machine is handed back as an Evtero.States.AbstractState, so callers can
            // search either kind the same way.
            if (machine != null)
                return machine;
            return GetOlder();
        }

        public void SendState(string state)
        {
            var machine = Get();
            if (machine != null)
            {
                // The two kinds take the state differently: the Fsm machine gets a ParamEvent with
                // the string, and the older one gets a posted FastString.
                machine.SendEvent(new ParamEvent<string>(state));
                return;
            }
            var older = GetOlder();
            // With neither machine available, the state is dropped without error.
            if (older != null)
                older.PostEvent(FastString.Make(state));
        }
    }
}
