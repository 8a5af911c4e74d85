/*
 * Base event that carries the current and previous spin responses, set once at construction, for
 * the free-spin popup events.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.OrientationChangeComponents
{
    public abstract class AbstractFreespinsPopupEvent : IEvent
    {
        public readonly SpinResponseEx CurrentnResponse;
        public readonly SpinResponseEx PreviousnResponse;

        protected AbstractFreespinsPopupEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            CurrentnResponse = current;
            PreviousnResponse = previous;
        }
    }
}
