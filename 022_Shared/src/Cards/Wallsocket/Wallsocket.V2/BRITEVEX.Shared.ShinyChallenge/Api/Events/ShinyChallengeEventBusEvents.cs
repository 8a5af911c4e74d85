/*
 * Event name string for opening the shiny challenge. The constant's name and its string differ.
 */
namespace BRITEVEX.ShinyChallenge.API.Events
{
    public static class ShinyChallengeEventBusEvents
    {
        public const string OpenShinyChallenge = "ShinyChallenge";

    }
}
