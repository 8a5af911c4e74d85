/*
 * Sets up the Fast Cash feature across several reel engines. For each engine index from 0 to
 * ReelEngineCount - 1 it creates one icon-index detector and one data builder, both given the same
 * icon indexes. Each of the two groups is wrapped in a multi-engine container keyed by engine
 * index. Subclasses reuse the stored count and indexes and override the builder factory to supply
 * their own per-engine builder.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FastCash;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FastCash
{
    public class CashSlotFastCashFeatureSet : FeatureSetBase
    {
        /// <summary>
        /// The same array instance is handed to every per-engine detector and builder created
        /// below; with no icon indexes passed, params makes it an empty array.
        /// </summary>
        protected readonly int[] IconIndexes;
        /// <summary>
        /// Sets the key range in both factories, so a count of zero or less gives empty
        /// dictionaries.
        /// </summary>
        protected readonly int ReelEngineCount;

        public CashSlotFastCashFeatureSet(int reelEngineCount, params int[] iconIndexes)
        {
            ReelEngineCount = reelEngineCount;
            IconIndexes = iconIndexes;
        }

        public override string Id => "Fast Cash";

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            var featureDetectors = new Dictionary<int, FeatureDetectorBase>();

            // With a count of 3 the keys are 0, 1 and 2, each added once, so Dictionary.Add never
            // meets a duplicate key.
            for (var i = 0; i < ReelEngineCount; i++)
            {
                featureDetectors.Add(i, new ReelsIconIndexFeatureDetector(IconIndexes));
            }

            return new MultiEngineFeatureDetector(featureDetectors);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            var multiEngineFeatureDataBuilders = new Dictionary<int, FeatureDataBuilderBase>();

            for (var i = 0; i < ReelEngineCount; i++)
            {
                // Unlike the detectors, each builder also receives its engine index i as
                // gameFieldIndex.
                multiEngineFeatureDataBuilders.Add(
                    i,
                    new CashSlotFastCashFeatureDataBuilder(i, IconIndexes));
            }

            return new MultiEngineFeatureDataBuilder<FastCashFeatureModelDto>(multiEngineFeatureDataBuilders);
        }
    }
}
