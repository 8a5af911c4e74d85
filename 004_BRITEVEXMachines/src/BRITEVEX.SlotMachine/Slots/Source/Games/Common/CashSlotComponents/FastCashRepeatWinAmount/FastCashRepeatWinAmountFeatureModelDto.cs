/*
 * A Fast Cash model DTO that adds a read-only RepeatWinAmount to the base total win and item
 * infos; the action source reads it to fill the repeat-win text.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FastCashRepeatWinAmount
{
    internal class FastCashRepeatWinAmountFeatureModelDto : FastCashFeatureModelDto
    {
        public readonly double RepeatWinAmount;

        public FastCashRepeatWinAmountFeatureModelDto(double totalWinAmount, double repeatWinAmount,
            FastCashFeatureItemInfo[] fastCashFeatureItemInfos) : base(totalWinAmount, fastCashFeatureItemInfos)
        {
            RepeatWinAmount = repeatWinAmount;
        }
    }
}
