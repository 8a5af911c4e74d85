/*
 * Skin enum with values 0 to 2, plus hero game type strings.
 */
namespace BRITEVEX.PuzzleCardGame.API
{
    /// <summary>
    /// Тип ПЗИ по скину.
    /// Переименован с PuzzleGameType.
    /// </summary>
    public enum PuzzleGameSkinType
    {
        ShinySlotoCity = 0,
        ShinyTV,
        Celebrations
    }

    /// <summary>
    /// The strings do not match the enum member names, for example ShinyTV versus "ShinyTvHero", so
    /// map between them explicitly instead of using ToString.
    /// </summary>
    public static class PuzzleGameTypes
    {
        public const string ShinySlotoCityHeroGameType = "ShinySlotoCityHero";
        public const string ShinyTVHeroGameType = "ShinyTvHero";
        public const string ShinyCelebrationsHeroGameType = "ShinyCelebrationsHero";
    }
}
