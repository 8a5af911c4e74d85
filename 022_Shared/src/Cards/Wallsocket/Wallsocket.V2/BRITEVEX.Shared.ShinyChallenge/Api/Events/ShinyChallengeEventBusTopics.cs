/*
 * Topic name string for shiny challenge events.
 */
namespace BRITEVEX.ShinyChallenge.API.Events
{
    public static class ShinyChallengeEventBusTopics
    {
        public const string ShinyChallenge = "SM.ShinyChallenge";
    }
}
