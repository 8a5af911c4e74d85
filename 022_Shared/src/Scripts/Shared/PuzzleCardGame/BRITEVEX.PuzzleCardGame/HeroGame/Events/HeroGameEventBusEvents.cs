/*
 * Single event name constant for restoring a hero game on the bus.
 */
namespace BRITEVEX.PuzzleCardGame.API.HeroGame.Events
{
    public static class HeroGameEventBusEvents
    {
        public const string HeroGameRestore = "HeroGameRestore";
    }
}
