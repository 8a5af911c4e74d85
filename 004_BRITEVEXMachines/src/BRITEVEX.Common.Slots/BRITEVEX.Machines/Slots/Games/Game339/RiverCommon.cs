/*
 * Shared constants for this game: icon id groups used for visibility and day/night handling, the
 * scatter and random-wild icon ids, and the surprise type codes that the feature switcher and the
 * cheat setup both compare against.
 */
namespace BRITEVEX.Machines.Slots.Games.Game339
{
    public class RiverCommon
    {
        public static readonly int[] PriorityVisibilityIcons = { 2, 3, 4, 13 };
        public static readonly int[] TopMostVisibilityIcons = { 0, 1, 14, 15 };
        public static readonly int[] DayAndNightIcons = { 8, 9, 10, 11, 12 };

        public const int SurpriseTypeNothing = 0;
        public const int SurpriseTypeBrilliant = 4;
        public const int SurpriseTypeRandomWild = 5;
        public const int SurpriseTypeMultiplier = 6;

        public const int ScatterUsualIconId = 0;
        public const int ScatterDiamondIconId = 1;
        public const int ScatterRandomWildIconId = 14;
        public const int ScatterRandomMultiplierIconId = 15;
        public const int RandomWildIconId = 13;
    }
}
