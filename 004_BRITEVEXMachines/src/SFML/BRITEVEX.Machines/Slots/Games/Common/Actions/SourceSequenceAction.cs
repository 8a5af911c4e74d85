/*
 * Runs the actions handed out by an IActionSource one after another as a single interval action.
 * Begin starts the first, each Update steps the current one and starts the next once it is done,
 * and Finished is true when the source is empty and the current action is done.
 */
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
    public class SourceSequenceAction : AbstractIntervalAction
    {
        protected IActionSource _actionSource;
        private AbstractIntervalAction _currentAction;

        public SourceSequenceAction(IActionSource actionSource)
        {
            _actionSource = actionSource;
            Duration = _actionSource.GetDuration();
        }

        public override void Begin()
        {
            base.Begin();
            if (_actionSource.HasNext())
            {
                _currentAction = _actionSource.GetNext();
                _currentAction.Begin();
            }
        }

        public override void End()
        {
            // Ending early finishes the current action, then begins and ends every remaining one
            // at once, so their end effects are still applied.
            if (!IsDone)
            {
                _currentAction.End();

                while (_actionSource.HasNext())
                {
                    _currentAction = _actionSource.GetNext();
                    _currentAction.Begin();
                    _currentAction.End();
                }
            }

            base.End();
        }

        public IActionSource GetActionSource()
        {
            return _actionSource;
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            if (!_currentAction.IsDone)
                _currentAction.Step(lastupdatetime);

            while (_currentAction.IsDone && _actionSource.HasNext())
            {
                _currentAction = _actionSource.GetNext();
                _currentAction.Begin();
                // Duration is read again from the source each time a new action starts.
                Duration = _actionSource.GetDuration();
            }
        }

        protected override bool Finished()
        {
            return !_actionSource.HasNext() && _currentAction.IsDone;
        }
    }
}
