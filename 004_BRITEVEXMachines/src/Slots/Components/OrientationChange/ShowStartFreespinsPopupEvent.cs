/*
 * Event that asks for the start-of-free-spins popup, carrying the current and previous spin
 * responses.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.OrientationChangeComponents
{
    class ShowStartFreespinsPopupEvent : AbstractFreespinsPopupEvent
    {
        public ShowStartFreespinsPopupEvent(SpinResponseEx current, SpinResponseEx previous) : base(current, previous)
        {
        }
    }
}
