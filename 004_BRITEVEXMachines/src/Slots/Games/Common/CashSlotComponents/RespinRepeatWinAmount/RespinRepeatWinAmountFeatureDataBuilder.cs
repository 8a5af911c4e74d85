/*
 * Extends the cash slot respin data builder with a repeat win amount, copying the base respin
 * fields unchanged. The amount is the accumulated progressive prize pool scaled by a bet factor.
 * The factor is the current total bet for non-ways games and the bet manager's current multiplier
 * for ways games, so a pool of 50 with total bet 2 gives 100. OnInitialize caches both sources and
 * must run before model DTOs are calculated.
 */
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Respins;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinRepeatWinAmount
{
    internal class RespinRepeatWinAmountFeatureDataBuilder : CashSlotRespinFeatureDataBuilder
    {
        private readonly bool _isWays;

        private ICompositeTotalBet _totalBetComponent;
        private BetManager _betManager;

        public RespinRepeatWinAmountFeatureDataBuilder(bool isWays)
        {
            _isWays = isWays;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            base.OnInitialize(featureInitializeContext);
            _totalBetComponent = featureInitializeContext.TotalBetComponent;
            _betManager = featureInitializeContext.BetManager;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            // The cast requires the base builder to return a CashSlotRespinFeatureModelDto.
            var baseModel = (CashSlotRespinFeatureModelDto)base.CustomCalculateModelDto(featureContext);

            var betFactor = !_isWays ? _totalBetComponent.CurrentTotalBet : _betManager.CurrentMultiplier.Value;

            return new RespinRepeatWinAmountDto(featureContext.CurrentResponse.Progressive.GetProgressAccumulatedPrizePool() * betFactor,
                                                baseModel.IsStart,
                                                baseModel.RespinCount,
                                                baseModel.IsPlayRandomSound,
                                                baseModel.IndexReelForUpdateCounter);
        }
    }
}
