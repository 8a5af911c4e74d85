/*
 * Supplies actions one at a time from one of several named action lists, and can jump to another
 * list mid-run. SwitchTo ends the running action, picks the new item by Id and restarts at its
 * first action. HasNext and GetNext walk the current list. GetDuration and GetCurrentTimeOffset
 * report timing from cumulative end times, computed once per item.
 */
using System;
using Evtero.Actions;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
    public class SwitchableActionSource : IActionSource
    {
        protected SwitchableSourceItem _currentItem;
        protected int _currentIndex;

        protected SwitchableSourceItem[] _alternatives;

        public SwitchableActionSource(string initialItem, params SwitchableSourceItem[] alternatives)
        {
            _alternatives = alternatives;
            // No item is current yet at this point, so an unknown initial name throws here.
            SwitchTo(initialItem);
        }

        public void SwitchTo(string name)
        {
            SwitchableSourceItem aitem = FindItem(name, _alternatives);
            if (aitem == null)
            {
                throw new InvalidOperationException(string.Format("There's no item named '{0}' in the current source", name));
            }

            // Switching to the item that is already active is an error, not a restart.
            if (_currentItem != null && _currentItem.Id == aitem.Id)
            {
                throw new InvalidOperationException(string.Format("The source '{0}' is active. Cannot activate same source twice.", name));
            }

            // An index of -1 means nothing has been handed out yet, so there is no running action
            // to end.
            if (_currentItem != null && _currentIndex >= 0 &&
                !_currentItem.Actions[_currentIndex].IsDone)
            {
                _currentItem.Actions[_currentIndex].End();
            }

            if (!aitem.DurationCalculated())
            {
                aitem.Duration = CalculateDuration(aitem);
            }

            // Setting -1 makes the next GetNext return the first action of the new item.
            _currentIndex = -1;

            _currentItem = aitem;
        }

        public bool HasNext()
        {
            return _currentItem != null && _currentIndex < _currentItem.Actions.Count - 1;
        }

        public AbstractIntervalAction GetNext()
        {
            // There is no bounds check, so callers must test HasNext first.
            _currentIndex++;

            var res = _currentItem.Actions.ElementAt(_currentIndex);
            return res;
        }

        public float GetCurrentTimeOffset()
        {
            float res = 0f;
            // IsInProgress also requires HasNext, so once the last action is current the reported
            // offset is 0.
            if (IsInProgress())
            {
                res = _currentItem.TimeOffset[_currentIndex];
            }
            return res;
        }

        public float GetDuration()
        {
            return _currentItem.Duration;
        }

        protected SwitchableSourceItem FindItem(string name, SwitchableSourceItem[] alternatives)
        {
            SwitchableSourceItem res = null;
            for (int i = 0; i < alternatives.Length; i++)
            {
                if (alternatives[i].Id == name)
                {
                    res = alternatives[i];
                    break;
                }
            }
            return res;
        }

        protected float CalculateDuration(SwitchableSourceItem item)
        {
            // Example: durations 1, 2 and 3 give TimeOffset [1, 3, 6] and a total of 6. With no
            // actions the total is 0 and TimeOffset is left unset.
            float res = 0f;
            if (item.Actions.Count > 0)
            {
                item.TimeOffset = new float[item.Actions.Count];
                for (int i = 0; i < item.Actions.Count; i++)
                {
                    res += item.Actions[i].Duration;
                    item.TimeOffset[i] = res;

                }
            }
            return res;
        }

        protected bool IsInProgress()
        {
            return _currentIndex >= 0 && HasNext();
        }
    }
}
