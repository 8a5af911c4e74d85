/*
 * Holds icon ids shared by the Game314 classes.
 */
namespace BRITEVEX.Machines.Slots.Games.Game314
{
    internal class BrewfestConstants
    {
        /// <summary>
        /// This array must stay sorted in ascending order, because IconsComparer searches it with
        /// Array.BinarySearch.
        /// </summary>
        public static readonly int[] PriorityVisibilityIcons = {1, 2, 3, 13, 103};
        public const int ReplacedIconIndex = 24;
        public const int WildIconIndex = 2;
        public const int StickyServerWildIconIndex = 3;
        public const int StickyUIWildIconIndex = 103;
    }
}
