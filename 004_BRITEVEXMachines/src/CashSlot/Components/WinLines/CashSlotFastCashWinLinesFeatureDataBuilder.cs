/*
 * Widens the set of icons animated in a general win to the slot's wild icons plus an optional list
 * of special icons.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.WinLines
{
    public class CashSlotFastCashWinLinesFeatureDataBuilder : FastCashWinLinesFeatureDataBuilder
    {
        private readonly int[] _specialIcons;

        public CashSlotFastCashWinLinesFeatureDataBuilder(int[] iconIndexes, int[] specialIcons)
            : base(iconIndexes)
        {
            _specialIcons = specialIcons;
        }

        protected override List<int> GetAdditionalIconsToAnimateInGeneralWin()
        {
            // A new list copies SlotParams.WildIcons, so AddRange does not change the original.
            // Wilds come first and duplicates are kept: wilds {1} with specials {5, 6} give {1, 5,
            // 6}.
            var animatedSpecialIcons = new List<int>(SlotParams.WildIcons);
            if (_specialIcons != null)
            {
                animatedSpecialIcons.AddRange(_specialIcons);
            }

            return animatedSpecialIcons;
        }
    }
}
