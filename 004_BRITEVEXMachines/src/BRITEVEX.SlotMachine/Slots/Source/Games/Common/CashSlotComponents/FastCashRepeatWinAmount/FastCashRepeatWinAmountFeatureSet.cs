/*
 * A Fast Cash feature set for the repeat-win variant. It keeps the base detectors on the plain
 * icon indexes and swaps in FastCashRepeatWinAmountActionSource for the visuals. It also builds
 * one FastCashRepeatWinAmountFeatureDataBuilder per engine index.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FastCash;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FastCashRepeatWinAmount
{
    public class FastCashRepeatWinAmountFeatureSet : CashSlotFastCashFeatureSet
    {
        /// <summary>
        /// Passed to every per-engine builder along with IconIndexes. It is not a params argument,
        /// so callers supply it as an explicit array ahead of the icon indexes.
        /// </summary>
        protected int[] RepeatWinAmountIconIndexes;

        public FastCashRepeatWinAmountFeatureSet(int reelEngineCount, int[] repeatWinAmountIconIndexes,
            params int[] iconIndexes) : base(reelEngineCount, iconIndexes)
        {
            RepeatWinAmountIconIndexes = repeatWinAmountIconIndexes;
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new FastCashRepeatWinAmountActionSource();
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            var multiEngineFeatureDataBuilders = new Dictionary<int, FeatureDataBuilderBase>();

            for (var i = 0; i < ReelEngineCount; i++)
            {
                // Keys run from 0 to ReelEngineCount - 1 with gameFieldIndex i, as in the base
                // factory; the repeat-win indexes come first and the Fast Cash indexes fill the
                // params array.
                multiEngineFeatureDataBuilders.Add(
                    i,
                    new FastCashRepeatWinAmountFeatureDataBuilder(i, RepeatWinAmountIconIndexes, IconIndexes));
            }

            return new MultiEngineFeatureDataBuilder<FastCashFeatureModelDto>(multiEngineFeatureDataBuilders);
        }
    }
}
