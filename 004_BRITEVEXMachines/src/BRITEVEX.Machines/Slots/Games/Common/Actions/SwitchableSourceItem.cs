/*
 * Holds a named list of interval actions whose Duration starts at -1, the marker for not yet
 * calculated. DurationCalculated returns true once Duration is 0 or more, and the params
 * constructor copies the given array into a new list.
 */
using System.Collections.Generic;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
    public class SwitchableSourceItem
    {
        public string Id;
        public List<AbstractIntervalAction> Actions;
        public float Duration;
        public float[] TimeOffset;

        public SwitchableSourceItem(string name, List<AbstractIntervalAction> actions)
        {
            Id = name;
            Actions = actions;

            Duration = -1f;
            TimeOffset = null;
        }

        public SwitchableSourceItem(string name, params AbstractIntervalAction[] actions)
            : this(name, new List<AbstractIntervalAction>(actions))
        {
        }

        public bool DurationCalculated()
        {
            return Duration >= 0;
        }
    }
}
