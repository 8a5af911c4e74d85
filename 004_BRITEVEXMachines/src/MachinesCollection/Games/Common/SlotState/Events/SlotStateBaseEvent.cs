/*
 * Carries an event id plus the current and previous spin responses for slot-state events. The
 * two-argument constructor leaves PreviousResponse null and passes no event data.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.SlotState.Events
{
    public class SlotStateBaseEvent : SimpleEventWithId
    {
        public readonly SpinResponseEx CurrentResponse;
        public readonly SpinResponseEx PreviousResponse;

        public SlotStateBaseEvent(string id, SpinResponseEx currentResponse, SpinResponseEx previousResponse, IEventData data = null)
            : base(id, data)
        {
            CurrentResponse = currentResponse;
            PreviousResponse = previousResponse;
        }

        public SlotStateBaseEvent(string id, SpinResponseEx currentResponse)
            : this(id, currentResponse, null)
        {
        }
    }
}
