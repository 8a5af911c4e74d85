/*
 * Iterator-style source of interval actions through HasNext and GetNext. It also reports a float
 * time offset and an int duration.
 */
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionSource
{
    public interface IActionSource
    {
        bool HasNext();
        AbstractIntervalAction GetNext();
        float GetCurrentTimeOffset();
        int GetDuration();
    }
}
