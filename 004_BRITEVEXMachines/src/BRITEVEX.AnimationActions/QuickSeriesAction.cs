/*
 * Runs a list of interval actions one after another, passing leftover step time from a finished
 * action to the next so several short actions can complete in one step. Actions can be added with
 * Add before the series begins, and the list can be enumerated. Begin starts the first action;
 * Update advances through as many actions as the time allows.
 */
using System.Collections;
using System.Collections.Generic;

namespace BRITEVEX.AnimationActions
{
    public class QuickSeriesAction : AbstractIntervalAction, IEnumerable<AbstractIntervalAction>
    {
        private readonly List<AbstractIntervalAction> _actions;
        private int _index;

        public QuickSeriesAction()
            : this(new List<AbstractIntervalAction>())
        {
        }

        public QuickSeriesAction(params AbstractIntervalAction[] actions)
            : this(new List<AbstractIntervalAction>(actions))
        {
        }

        public QuickSeriesAction(IEnumerable<AbstractIntervalAction> actions, bool skipNulls = false)
        {
            _actions = new List<AbstractIntervalAction>();
            foreach (var action in actions)
            {
                // With skipNulls, null entries are dropped; otherwise every entry is stored as
                // given.
                if (action != null || !skipNulls)
                    _actions.Add(action);
            }
            Duration = -1;
        }

        public void Add(AbstractIntervalAction action)
        {
            _actions.Add(action);
        }

        public override void Begin()
        {
            base.Begin();
            _index = 0;
            if (_actions.Count > 0)
                _actions[0].Begin();
        }

        public override void End()
        {
            // This runs only when the series is ended early. The current action is ended, and each
            // later action gets Begin then End with no steps between.
            if (!IsDone && _index < _actions.Count)
            {
                _actions[_index].End();
                for (_index++; _index < _actions.Count; _index++)
                {
                    _actions[_index].Begin();
                    _actions[_index].End();
                }
            }
            base.End();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            var time = lastupdatetime;
            while (_index < _actions.Count)
            {
                var action = _actions[_index];
                var before = action.ElapsedTime;
                action.Step(time);
                if (!action.IsDone)
                    return;
                // Carry-over example: an action with Duration 100 that had 90 elapsed, given a
                // step of 30, finishes with 90 + 30 - 100 = 20 left for the next action. An action
                // with a negative duration passes on 0.
                time = action.Duration >= 0 ? System.Math.Max(0f, before + time - action.Duration) : 0f;
                _index++;
                if (_index < _actions.Count)
                    _actions[_index].Begin();
            }
        }

        protected override bool Finished()
        {
            // An empty series counts as finished as soon as it begins.
            return _index >= _actions.Count;
        }

        public IEnumerator<AbstractIntervalAction> GetEnumerator()
        {
            return _actions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
