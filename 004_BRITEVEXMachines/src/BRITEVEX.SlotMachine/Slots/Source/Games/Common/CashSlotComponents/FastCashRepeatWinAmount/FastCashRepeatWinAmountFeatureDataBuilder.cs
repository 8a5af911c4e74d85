/*
 * A per-engine Fast Cash data builder that also computes a repeat win amount. OnInitialize stores
 * the total bet component, which replaces the base icon value. CustomCalculateModelDto stores the
 * current spin response before calling the base, so CreateFastCashFeatureDto and GetMultipliers
 * see that response when they run during that call. The repeat amount is the total bet times
 * GetProgressAccumulatedPrizePool(0).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FastCash;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FastCashRepeatWinAmount
{
    internal class FastCashRepeatWinAmountFeatureDataBuilder : CashSlotFastCashFeatureDataBuilder
    {
        private int[] _repeatWinAmountIconIndexes;
        protected SpinResponseEx CurrentResponse;
        private ICompositeTotalBet _totalBetComponent;

        public FastCashRepeatWinAmountFeatureDataBuilder(int gameFieldIndex, int[] repeatWinAmountIconIndexes,
            params int[] fastCashIconIndexes) : base(gameFieldIndex, fastCashIconIndexes)
        {
            _repeatWinAmountIconIndexes = repeatWinAmountIconIndexes;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            base.OnInitialize(featureInitializeContext);
            _totalBetComponent = featureInitializeContext.TotalBetComponent;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            // Must come before the base call; without it, CurrentResponse is null or still holds
            // an earlier spin's response.
            CurrentResponse = featureContext.CurrentResponse;
            return base.CustomCalculateModelDto(featureContext);
        }

        protected override FastCashFeatureModelDto CreateFastCashFeatureDto(double totalWin,
            List<FastCashFeatureItemInfo> fastCashFeatureItemInfos)
        {
            // Example: a total bet of 2.0 and a pool value of 15 give a repeat win amount of 30.
            var repeatWinAmount = GetIconBaseValue() * CurrentResponse.Progressive.GetProgressAccumulatedPrizePool(0);

            return new FastCashRepeatWinAmountFeatureModelDto(totalWin, repeatWinAmount, fastCashFeatureItemInfos.ToArray());
        }

        protected override double GetIconBaseValue()
        {
            // This is null until OnInitialize has run, so calls made before initialization fail.
            return _totalBetComponent.CurrentTotalBet;
        }

        protected override IReadOnlyList<double> GetMultipliers(int reelId, int iconId)
        {
            // Icons not in the repeat-win index list get a one-element list holding the pool
            // value, for example [15]. Icons in the list fall through to the base multipliers.
            if (!_repeatWinAmountIconIndexes.Contains(iconId))
            {
                IReadOnlyList<double> multipliers = new List<double> { CurrentResponse.Progressive.GetProgressAccumulatedPrizePool(0) };

                return multipliers;
            }
            return base.GetMultipliers(reelId, iconId);
        }
    }
}
