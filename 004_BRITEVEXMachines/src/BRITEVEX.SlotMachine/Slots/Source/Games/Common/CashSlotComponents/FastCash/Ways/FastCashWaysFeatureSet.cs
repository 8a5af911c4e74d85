/*
 * Keeps the base detector setup and replaces only the builder factory, so each engine index gets a
 * FastCashWaysFeatureDataBuilder, whose icon base value comes from the bet manager multiplier.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FastCash.Ways
{
    public class FastCashWaysFeatureSet : CashSlotFastCashFeatureSet
    {
        public FastCashWaysFeatureSet(int reelEngineCount, params int[] iconIndexes) : base(reelEngineCount, iconIndexes)
        {
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            var multiEngineFeatureDataBuilders = new Dictionary<int, FeatureDataBuilderBase>();

            for (var i = 0; i < ReelEngineCount; i++)
            {
                // The key scheme matches the base, 0 to ReelEngineCount - 1, and the engine index
                // is passed on as gameFieldIndex.
                multiEngineFeatureDataBuilders.Add(i,
                    new FastCashWaysFeatureDataBuilder(i, IconIndexes));
            }

            return new MultiEngineFeatureDataBuilder<FastCashFeatureModelDto>(multiEngineFeatureDataBuilders);
        }
    }
}
