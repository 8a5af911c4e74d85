/*
 * Immutable snapshot of special bonus progress: how many bonuses were collected and when the next
 * one is due.
 */
using System;

namespace BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Info
{
    public class SpecialBonusInfoModel
    {
        public readonly int CollectedCount;
        public readonly DateTime NextBonusTime;

        public SpecialBonusInfoModel(int collectedCount, DateTime nextBonusTime)
        {
            CollectedCount = collectedCount;
            NextBonusTime = nextBonusTime;
        }

        /// <summary>
        /// Empty holds zero collected and DateTime.MinValue, as one shared instance rather than a
        /// new object per use.
        /// </summary>
        public static readonly SpecialBonusInfoModel Empty = new SpecialBonusInfoModel(0, DateTime.MinValue);
    }
}
