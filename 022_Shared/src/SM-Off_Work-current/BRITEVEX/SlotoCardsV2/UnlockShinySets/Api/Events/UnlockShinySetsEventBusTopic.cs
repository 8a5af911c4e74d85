/*
 * Holds the event bus topic name for the unlock shiny sets feature.
 */
namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Events
{
    public static class UnlockShinySetsEventBusTopic
    {
        public const string UnlockShinySets = "SM.SlotoCardsV2.UnlockShinySets";
    }
}
