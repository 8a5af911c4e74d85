using System;
using Evtero;
using Evtero.Events;
using Evtero.Fsm;

namespace BRITEVEX.AnimationActions.StateMachine
{
    /// <summary>Where an action finds its state machine: asked when the action begins, as the node may be built later.</summary>
    public class StateMachineSource
    {
        private readonly Func<Evtero.Fsm.StateMachine> _getter;

        private readonly Func<Evtero.States.StateMachine> _olderGetter;

        public StateMachineSource(Func<Evtero.Fsm.StateMachine> getter)
        {
            _getter = getter;
        }

        /// <summary>The older machine of a scene object (the new mini-game engine's scenes: SceneObject.StateMachine).</summary>
        public StateMachineSource(Func<Evtero.States.StateMachine> getter)
        {
            _olderGetter = getter;
        }

        /// <summary>The machine, when the source names an Evtero.Fsm one (else null).</summary>
        public Evtero.Fsm.StateMachine Get()
        {
            return _getter != null ? _getter() : null;
        }

        /// <summary>The older machine, when the source names an Evtero.States one (else null).</summary>
        public Evtero.States.StateMachine GetOlder()
        {
            return _olderGetter != null ? _olderGetter() : null;
        }

        /// <summary>The root state of whichever machine the source names, for finding a state by its id.</summary>
        public Evtero.States.AbstractState GetRoot()
        {
            var machine = Get();
            if (machine != null)
                return machine;
            return GetOlder();
        }

        /// <summary>
        /// Sends the state's name to the machine: an Evtero.Fsm machine takes it as a string event, an older one
        /// as the FastString event its scene states wait on.
        /// </summary>
        public void SendState(string state)
        {
            var machine = Get();
            if (machine != null)
            {
                machine.SendEvent(new ParamEvent<string>(state));
                return;
            }
            var older = GetOlder();
            if (older != null)
                older.PostEvent(FastString.Make(state));
        }
    }
}
