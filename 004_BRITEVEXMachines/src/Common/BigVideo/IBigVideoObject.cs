/*
 * Contract for a big video that can be prepared as an interval action, then started and stopped.
 */
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.BigVideo
{
    public interface IBigVideoObject
    {
        AbstractIntervalAction GetPrepareAction(BigVideoParameters parameters);
        void Start(BigVideoParameters parameters);
        void Stop(BigVideoParameters parameters);
    }
}
