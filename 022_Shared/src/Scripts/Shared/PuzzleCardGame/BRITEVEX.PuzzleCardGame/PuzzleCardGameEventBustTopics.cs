/*
 * Topic string that has the same value as HeroGameEventBusTopics.HeroGame.
 */
namespace BRITEVEX.PuzzleCardGame.API.Events
{
    public static class PuzzleCardGameEventBusTopics
    {
        public const string PuzzleCardGame = "SM.PuzzleCardGame";
    }
}
