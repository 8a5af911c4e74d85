/*
 * Runs interval actions one after another as one action: Begin starts the first child, Update
 * steps only the current child and moves on once it is done, and the series finishes when the last
 * child is done. End finishes early by ending the current child, then beginning and ending each
 * remaining one in order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Evtero.Actions
{
    public class SeriesAction : AbstractIntervalAction, IEnumerable<AbstractIntervalAction>
    {
        private IList<AbstractIntervalAction> _actions;
        private int _index;

        public SeriesAction(IList<AbstractIntervalAction> actions) : base()
        {
            _index = 0;
            _actions = actions;
        }

        public SeriesAction(params AbstractIntervalAction[] actions) 
            : this((IList<AbstractIntervalAction>)actions)
        {
        }

        public void Add(AbstractIntervalAction action)
        {
            // An array passed through the params constructor reports IsReadOnly, so it is copied
            // into a List before the first Add.
            if (_actions.IsReadOnly)
            {
                _actions = new List<AbstractIntervalAction>(_actions);
            }
            _actions.Add(action);
        }

        public IEnumerator<AbstractIntervalAction> GetEnumerator()
        {
            return _actions.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public ReadOnlyCollection<AbstractIntervalAction> ChildActions
        {
            get { return new ReadOnlyCollection<AbstractIntervalAction>(_actions); }
        }

        public override void Begin()
        {
            base.Begin();

            _index = 0;
            // Needs at least one child; the index is reset so the series can be begun again from
            // the first child.
            _actions[_index].Begin();
        }

        public override void End()
        {
            if (!this.IsDone)
            {
                _actions[_index].End();

                for (int i = _index + 1; i < _actions.Count; i++)
                {
                    _actions[i].Begin();
                    _actions[i].End();
                }

                _index = _actions.Count - 1;
            }

            base.End();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            var curaction = _actions[_index];
            curaction.Step(lastupdatetime);            

            // A newly begun child is not stepped until the next Update; advancing repeats only
            // while it already reads IsDone, and stops at the last index.
            while(curaction.IsDone)
            {
                if(_index >= _actions.Count - 1)
                    break;

                _index++;
                curaction = _actions[_index];
                curaction.Begin();
            }
        }

        protected override bool Finished()
        {
            return _index == _actions.Count - 1 && _actions[_index].IsDone;
        }
    }
}
