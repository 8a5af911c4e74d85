/*
 * Event bus event names; each value is the same text as its field name.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Events
{
    public static class UnlockShinySetsEventBusEvent
    {
        public const string ShowUnlockedShinySets = "ShowUnlockedShinySets";        
        public const string CheckUnlockedShinySets = "CheckUnlockedShinySets";        
    }
}
