/*
 * Sorts on-screen bonus icons (BonusIndex id with Y of at least 0) after all others, and icons of
 * the same kind by X; for example, a bonus at X=1 against a regular icon at X=4 gives 1.
 */
using System.Collections.Generic;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game310
{
    internal class BeastAndRoseIconsComparer : IComparer<IconsInfo>
    {
        public int Compare(IconsInfo a, IconsInfo b)
        {
            bool aIsBonus = a.Id == BeastAndRoseConstants.BonusIndex && a.Position.Y >= 0;
            bool bIsBonus = b.Id == BeastAndRoseConstants.BonusIndex && b.Position.Y >= 0;

            if (aIsBonus == bIsBonus)
            {
                return a.Position.X.CompareTo(b.Position.X);
            }

            if (aIsBonus)
                return 1;

            return -1;
        }
    }
}
