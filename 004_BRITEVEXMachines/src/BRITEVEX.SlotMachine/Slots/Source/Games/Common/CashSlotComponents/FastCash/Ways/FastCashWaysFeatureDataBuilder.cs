/*
 * A per-engine Fast Cash data builder whose icon base value is BetManager.CurrentMultiplier.Value;
 * everything else comes from CashSlotFastCashFeatureDataBuilder.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FastCash.Ways
{
    internal class FastCashWaysFeatureDataBuilder : CashSlotFastCashFeatureDataBuilder
    {
        public FastCashWaysFeatureDataBuilder(int gameFieldIndex, params int[] fastCashIconIndexes) : base(gameFieldIndex,
            fastCashIconIndexes)
        {
        }

        protected override double GetIconBaseValue()
        {
            return BetManager.CurrentMultiplier.Value;
        }
    }
}
