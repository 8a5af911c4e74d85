/*
 * Holds the Game310 icon id that the icon comparer treats as a bonus.
 */
namespace BRITEVEX.Machines.Slots.Games.Game310
{
    class BeastAndRoseConstants
    {
        public const int BonusIndex = 0;
    }
}
