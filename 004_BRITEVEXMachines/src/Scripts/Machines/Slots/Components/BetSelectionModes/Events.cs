/*
 * Re-exports two bet-range selection event ids from the common constants as local constants.
 */
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.FreeSpinMode
{
    internal static class Events
    {
        public const string InitBetRangeSelectedIndexEvent = CommonConstants.InitBetRangeSelectedIndexEventId;
        public const string BetRangeSelectedIndexChangedEvent = CommonConstants.BetRangeSelectedIndexChangedEventId;
    }
}
