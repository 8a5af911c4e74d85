/*
 * Event that asks for the end-of-free-spins popup, carrying the current and previous spin
 * responses.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.OrientationChangeComponents
{
    class ShowEndFreespinsPopupEvent : AbstractFreespinsPopupEvent
    {
        public ShowEndFreespinsPopupEvent(SpinResponseEx current, SpinResponseEx previous) : base(current, previous)
        {
        }
    }
}
