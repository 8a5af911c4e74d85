/*
 * String ids of simple events, each value spelled exactly like its constant name.
 */
namespace BRITEVEX.SlotEventDispatcher
{
    public static class SimpleEvents
    {
        public const string InitBetRangeSelectedIndexEvent = "InitBetRangeSelectedIndexEvent";

        public const string BetRangeSelectedIndexChangedEvent = "BetRangeSelectedIndexChangedEvent";

        public const string ChangeMeritsPosition = "ChangeMeritsPosition";
    }
}
