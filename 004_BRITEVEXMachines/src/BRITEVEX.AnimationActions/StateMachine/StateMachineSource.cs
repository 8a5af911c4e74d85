using System;
using Evtero.Fsm;

namespace BRITEVEX.AnimationActions.StateMachine
{
    /// <summary>Where an action finds its state machine: asked when the action begins, as the node may be built later.</summary>
    public class StateMachineSource
    {
        private readonly Func<Evtero.Fsm.StateMachine> _getter;

        public StateMachineSource(Func<Evtero.Fsm.StateMachine> getter)
        {
            _getter = getter;
        }

        public Evtero.Fsm.StateMachine Get()
        {
            return _getter();
        }
    }
}
