/*
 * Source of AbstractIntervalAction items, stepped through with HasNext and GetNext, that also
 * reports a float time offset and duration.
 */
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
    public interface IActionSource
    {
        bool HasNext();
        AbstractIntervalAction GetNext();
        float GetCurrentTimeOffset();
        float GetDuration();
    }
}
