/*
 * Wraps an interval action so that it can be cut short. Interrupt runs the wrapped action's Begin
 * and End immediately and marks it skipped, and it does this only once. After that, Update reports
 * done at once, and Begin, End and stepping no longer touch the wrapped action.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;

namespace BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents
{
    public class WrappedSkipableAction : Evtero.Actions.Interval.AbstractIntervalAction
    {
        private bool _skipped;

        private readonly AbstractIntervalAction _action;

        public WrappedSkipableAction(AbstractIntervalAction action)
        {
            _action = action;
        }

        public void Interrupt()
        {
            if (!_skipped)
            {
                // The flag is set before Begin and End run, so a repeated Interrupt does nothing.
                _skipped = true;
                _action.Begin();
                _action.End();
            }
        }

        public override void Begin()
        {
            base.Begin();
            if (!_skipped)
            {
                _action.Begin();
            }
        }

        public override void End()
        {
            // End is forwarded only when this wrapper is not yet done and was not skipped.
            if (!IsDone && !_skipped)
            {
                _action.End();
            }
            base.End();
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            if (!_skipped)
            {
                // Only the last update time is forwarded to the wrapped action; the elapsed time
                // is not used.
                _action.Step(lastupdatetime);
            }
            return _skipped || _action.IsDone;
        }
    }
}
