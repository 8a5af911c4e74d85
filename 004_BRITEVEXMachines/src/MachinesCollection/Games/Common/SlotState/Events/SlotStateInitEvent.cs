/*
 * Init event with the fixed id "SlotInitEvent", carrying the collected reel positions alongside
 * the current and previous spin responses.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.SlotState.Events
{
    public class SlotStateInitEvent : SlotStateBaseEvent
    {
        public readonly PositionOnReelsDto PositionOnReelsDto;

        public SlotStateInitEvent(PositionOnReelsDto positionOnReelsDto, SpinResponseEx currentResponse, SpinResponseEx previousResponse)
            : base("SlotInitEvent", currentResponse, previousResponse)
        {
            PositionOnReelsDto = positionOnReelsDto;
        }
    }
}
