/*
 * Maps an index through a fixed twelve-entry position table. For example, 0 gives 2, 4 gives 4 and
 * 6 gives 1. Indexes outside 0–11 come back unchanged.
 */
using System.Collections.Generic;

namespace BRITEVEX.Arena.Arena.LottoBonus.View
{
    public class LottoBonusPremiumIndexesConverter
    {
        private static readonly IReadOnlyList<int> PositionsByMultiplierOrder = new[] { 2, 3, 6, 7, 4, 5, 1, 8, 0, 9, 10, 11 };

        public int Convert(int index)
        {
            return index >= 0 && index < PositionsByMultiplierOrder.Count ? PositionsByMultiplierOrder[index] : index;
        }
    }
}
