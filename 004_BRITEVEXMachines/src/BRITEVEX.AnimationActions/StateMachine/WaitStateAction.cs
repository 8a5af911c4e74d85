/*
 * Sends a state machine to a named state and stays unfinished until that state raises Entered. It
 * subscribes before sending, so an entry that happens during SendState is not missed. It
 * unsubscribes on entry or on End. With no machine, or no state with that id, it finishes at once.
 */
using Evtero.Events;
using Evtero.Fsm;

namespace BRITEVEX.AnimationActions.StateMachine
{
    public class WaitStateAction : AbstractIntervalAction
    {
        private readonly string _state;
        private readonly StateMachineSource _source;
        private Evtero.States.AbstractState _target;
        private bool _entered;

        public WaitStateAction(string state, StateMachineSource source)
        {
            _state = state;
            _source = source;
            Duration = -1;
        }

        public WaitStateAction(string state, System.Func<Evtero.Fsm.StateMachine> getStateMachine)
            : this(state, new StateMachineSource(getStateMachine))
        {
        }

        public override void Begin()
        {
            base.Begin();
            _entered = false;
            var machine = _source.GetRoot();
            // The state is looked up from the root, which is the Fsm machine when available and
            // the older machine otherwise.
            _target = machine != null ? machine.FindStateById(_state) : null;
            if (_target == null)
            {
                _entered = true;
                return;
            }
            _target.Entered += OnEntered;
            _source.SendState(_state);
        }

        public override void End()
        {
            Unsubscribe();
            base.End();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
        }

        protected override bool Finished()
        {
            return _entered;
        }

        private void OnEntered()
        {
            _entered = true;
            Unsubscribe();
        }

        private void Unsubscribe()
        {
            if (_target != null)
                _target.Entered -= OnEntered;
            // Clearing _target makes a second Unsubscribe, such as from End after OnEntered, do
            // nothing.
            _target = null;
        }
    }
}
