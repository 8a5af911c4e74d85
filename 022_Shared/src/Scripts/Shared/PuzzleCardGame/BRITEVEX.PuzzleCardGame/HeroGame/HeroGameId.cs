/*
 * Integer id constants 7, 8 and 9, one for each named hero.
 */
namespace BRITEVEX.PuzzleCardGame.API.HeroGame
{
    public static class HeroIds
    {
        public const int ShinySlotoCityHeroId = 7;

        public const int ShinyTVHeroId = 8;

        public const int ShinyCelebrationsHeroId = 9;
    }
}
