/*
 * A respin feature set variant that swaps in the repeat-win-amount data builder, forwarding the
 * ways flag, and its own action source. The detector and id come from the base respin set.
 */
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Respins;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinRepeatWinAmount
{
    internal class RespinRepeatWinAmountFeatureSet : CashSlotRespinFeatureSet
    {
        private readonly bool _isWays;

        public RespinRepeatWinAmountFeatureSet(bool isWays)
        {
            _isWays = isWays;
        }
        

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new RespinRepeatWinAmountFeatureDataBuilder(_isWays);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new RespinRepeatWinAmountFeatureActionSource();
        }
    }
}
