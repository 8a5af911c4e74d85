using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.FreeSpinMode
{
    /// <summary>
    /// The ids of the slot events the free-spin mode panel follows (FreeSpinModeBetSelectionComponent): the bet range's
    /// selected index as the machine starts and each time the player changes it.
    /// </summary>
    internal static class Events
    {
        public const string InitBetRangeSelectedIndexEvent = CommonConstants.InitBetRangeSelectedIndexEventId;
        public const string BetRangeSelectedIndexChangedEvent = CommonConstants.BetRangeSelectedIndexChangedEventId;
    }
}
