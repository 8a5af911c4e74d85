/*
 * Turns spin responses into a status for each jackpot, which the indicator animations use. For
 * each configured jackpot it records the pool before the spin, the pool reached this spin, the
 * pool after it, the current multiplier and whether the jackpot was won. Multipliers come from the
 * spin's triggers when present. Otherwise they come from a cache seeded from the start-game
 * config, either in the constructor or in OnInitialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Features.Progressive;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication.Obsoleted
{
    [Obsolete("use JackpotIndicationDataBuilder instead")]
    public class JackpotIndicationDataBuilderOld : JackpotDataBuilderBase
    {
        /// <summary>
        /// Coordinate passed when reading a jackpot's prize pool and multiplier from the features
        /// triggers.
        /// </summary>
        private const int FirstCoordinate = 1;


        private readonly int[] _jackpotIds;
        private readonly Dictionary<int, double> _cachedMultipliers;

        public JackpotIndicationDataBuilderOld(int[] jackpotIds, IStartGameConfig startGameConfig = null)
        {
            _jackpotIds = jackpotIds;
            _cachedMultipliers = new Dictionary<int, double>();
            if (startGameConfig != null)
                FillInitialMultipliers(startGameConfig);
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            FillInitialMultipliers(featureInitializeContext.StartGameConfig);
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var jackpots = new Dictionary<int, JackpotStatus>();
            var spinResponseEx = featureContext.CurrentResponse;

            foreach (var jackpotId in _jackpotIds)
            {
                var oldPrizePool = 0D;

                // When there is no previous response, the current response's accumulated pool
                // serves as the starting value.
                var prevPrizepool = featureContext.PreviousResponse != null
                    ? featureContext.PreviousResponse.Progressive.GetProgressAccumulatedPrizePool(jackpotId)
                    : spinResponseEx.Progressive.GetProgressAccumulatedPrizePool(jackpotId);

                var finalPrizePool =
                    spinResponseEx.GetFeatureState(jackpotId)
                        .GetPrizePoolAmount();

                var hasWin = TryGetPrizePool(spinResponseEx.FeaturesTrigger, jackpotId, FirstCoordinate, ref oldPrizePool);

                var multiplier = GetMultiplier(spinResponseEx, jackpotId);

                // On a win, the pool reported with the win is kept. Otherwise SPIN-triggered
                // contributions are added to the previous pool, e.g. 500 plus contributions of 3
                // and 2 gives 505.
                var prizePool = hasWin
                    ? oldPrizePool
                    : GetPrizePool(jackpotId, prevPrizepool, spinResponseEx.FeaturesTrigger);

                jackpots[jackpotId] = new JackpotStatus(prevPrizepool, prizePool, finalPrizePool, multiplier, hasWin);
            }

            return new JackpotIndicationModelDtoOld(jackpots);
        }

        private static double GetPrizePool(int jackpotId, double oldPrizePool, NreFeaturesTrigger[] currentFeaturesTrigger)
        {
            var multiplier = currentFeaturesTrigger.ByTriggerType("SPIN")
                .ByTarget("PROGRESSIVE_FEATURE", jackpotId)
                .GetPrizePoolValues().Sum();
            return oldPrizePool + multiplier;
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // The model DTO also implements the view interface, so it is returned as is.
            return (JackpotIndicationModelDtoOld) featureModelDto;
        }

        private double GetMultiplier(SpinResponseEx current, int jackpotId)
        {
            double multiplier = 0;

            // A multiplier found in this spin's triggers replaces the cached one; otherwise the
            // last cached value is reused, so each jackpot id needs a cache entry before its first
            // spin without one.
            if (TryGetMultiplier(current.FeaturesTrigger, jackpotId, FirstCoordinate, ref multiplier))
                _cachedMultipliers[jackpotId] = multiplier;
            else
                multiplier = _cachedMultipliers[jackpotId];

            return multiplier;
        }

        private void FillInitialMultipliers(IStartGameConfig startGameConfig)
        {
            var converter = new FeatureTypeConverter(CommonConstants.FeatureType.TypeMap);
            // Follows the config triggers from this jackpot's progressive feature to its
            // UPDATE_COEF triggers and caches their first multiplier, or zero when there is none.
            foreach (var jackpotId in _jackpotIds)
                _cachedMultipliers[jackpotId] = startGameConfig.ConfigTriggers.ByTrigger("PROGRESSIVE_FEATURE", jackpotId).ByWinType(FeaturesType.PROGRESSIVE_FEATURE)
                    .GetFeatureTriggerWhereWinTypeIsTriggerType(FeaturesType.PROGRESSIVE_FEATURE, startGameConfig.ConfigTriggers, converter).ByWinType(FeaturesType.UPDATE_COEF)
                    .GetMultiplierValues().FirstOrDefault();
        }
    }
}
