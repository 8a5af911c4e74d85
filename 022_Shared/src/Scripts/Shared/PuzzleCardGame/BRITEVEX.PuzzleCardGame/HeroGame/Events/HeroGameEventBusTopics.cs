/*
 * Topic string, identical to the one in PuzzleCardGameEventBusTopics.
 */
namespace BRITEVEX.PuzzleCardGame.API.HeroGame.Events
{
    public static class HeroGameEventBusTopics
    {
        public const string HeroGame = "SM.PuzzleCardGame";
    }
}
