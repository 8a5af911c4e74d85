/*
 * Shared Game321 icon IDs: the sticky wild that stands in for snowball cells, and the view icons
 * that count as snowball wilds.
 */
namespace BRITEVEX.Machines.Slots.Games.Game321
{
    class AllStarsChristmasConstants
    {
        public const int StickyWildIndex = 23;
        public static readonly int[] SnowballWilds = { 11, 12, 13, 14, 15, 16, 17, 18 };
    }
}
