/*
 * Supplies interval actions from one of several named lists, with one list active at a time.
 * SwitchTo picks a list by Id, ends the unfinished action currently running from the old list, and
 * resets the cursor. HasNext and GetNext then walk the active list. Each list's total duration and
 * cumulative offsets are computed on its first activation and cached on the item.
 */
using Evtero.Actions.Interval;
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionSource
{
    public class SwitchableSourceItem
    {
        public string Id;
        public List<AbstractIntervalAction> Actions;
        public int Duration;
        public float[] TimeOffset;

        public SwitchableSourceItem(string name, List<AbstractIntervalAction> actions)
        {
            this.Id = name;
            this.Actions = actions;
            // -1 marks the duration as not yet calculated; DurationCalculated tests for a
            // non-negative value.
            this.Duration = -1;
            this.TimeOffset = null;
        }

        public SwitchableSourceItem(string name, params AbstractIntervalAction[] actions)
            : this(name, new List<AbstractIntervalAction>(actions))
        {
        }

        public bool DurationCalculated()
        {
            return this.Duration >= 0;
        }
    }

    public class SwitchableActionSource : IActionSource
    {
        protected SwitchableSourceItem _currentItem;
        protected int _currentIndex;
        protected SwitchableSourceItem[] _alternatives;

        public SwitchableActionSource(string initialItem, SwitchableSourceItem[] alternatives)
        {
            _alternatives = alternatives;

            SwitchTo(initialItem);
        }

        public void SwitchTo(string name)
        {
            var item = FindItem(name, _alternatives);
            if (item == null)
            {
                throw new InvalidOperationException(string.Format("There's no item named '{0}' in the current source", name));
            }

            // Reactivating the list that is already active throws instead of restarting it.
            if (_currentItem != null && _currentItem.Id == item.Id)
            {
                throw new InvalidOperationException(string.Format("The source '{0}' is active. Cannot activate same source twice.", name));
            }

            if (_currentItem != null && _currentIndex >= 0 && _currentItem.Actions[_currentIndex].IsDone == false)
            {
                _currentItem.Actions[_currentIndex].End();
            }
            
            if (item.DurationCalculated() == false)
            {
                item.Duration = CalculateDuration(item);
            }

            // -1 means no action has been taken yet, so the first GetNext returns index 0.
            _currentIndex = -1;
            _currentItem = item;
        }

        public bool HasNext()
        {
            return _currentItem != null && _currentIndex < _currentItem.Actions.Count - 1;
        }

        public AbstractIntervalAction GetNext()
        {
            // There is no bounds check here; call HasNext first, or an index past the end throws.
            _currentIndex++;

            return _currentItem.Actions[_currentIndex];
        }

        public float GetCurrentTimeOffset()
        {
            var result = 0f;
            // Example: durations 100, 200 and 50 give offsets 100, 300 and 350. After the first
            // GetNext this returns 100, after the second 300. It returns 0 before any GetNext and
            // once the last action has been taken.
            if (IsInProgress())
            {
                result = _currentItem.TimeOffset[_currentIndex];
            }

            return result;
        }

        public int GetDuration()
        {
            return _currentItem.Duration;
        }

        /// <summary>
        /// Returns the first item whose Id equals the name by ordinal string comparison, or null if
        /// none does.
        /// </summary>
        protected SwitchableSourceItem FindItem(string name, SwitchableSourceItem[] alternatives)
        {
            SwitchableSourceItem result = null;
            for (int i = 0; i < alternatives.Length; i++)
            {
                if (alternatives[i].Id == name)
                {
                    result = alternatives[i];
                    break;
                }
            }

            return result;
        }

        protected int CalculateDuration(SwitchableSourceItem item)
        {
            int result = 0;

            // An empty list yields a duration of 0 and leaves TimeOffset null.
            if (item.Actions.Count > 0)
            {
                item.TimeOffset = new float[item.Actions.Count];
                for (int i = 0; i < item.Actions.Count; i++)
                {
                    result += item.Actions[i].DurationInMilliseconds;
                    item.TimeOffset[i] = result;
                }
            }

            return result;
        }

        protected bool IsInProgress()
        {
            return _currentIndex >= 0 && HasNext();
        }
    }
}
