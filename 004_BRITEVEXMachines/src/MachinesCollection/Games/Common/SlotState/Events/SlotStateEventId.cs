/*
 * Event id constants for slot state; the minigame core ended id reuses the common constant.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.SlotState.Events
{
    public static class SlotStateEventId
    {
        public const string MiniGameCoreEnded = CommonConstants.MiniGameCoreEndedEventId;
    }
}
