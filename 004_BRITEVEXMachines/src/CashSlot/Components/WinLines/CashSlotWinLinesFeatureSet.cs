/*
 * Builds the "Win Lines" feature set for several reel engines. For each engine index from 0 to
 * count−1 it creates a plain WinLinesFeatureDetector, a cash slot fast-cash data builder and a
 * cash slot action source, and wraps each group into a multi-engine container keyed by that index.
 * Every engine shares the same IconIndexes and special-icon arrays. Log writing is turned off for
 * this set.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.WinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.WinLines
{
    internal class CashSlotWinLinesFeatureSet : FeatureSetBase
    {
        /// <summary>
        /// Read only when the data builders are created, so reassigning it afterwards does not
        /// reach builders already made.
        /// </summary>
        public int[] IconIndexes;

        private readonly int _reelEngineCount;
        private readonly int[] _specialIcons;

        public override bool ShouldWriteLog => false;

        public override string Id => "Win Lines";

        public CashSlotWinLinesFeatureSet(int reelEngineCount, int[] iconIndexes, int[] specialIcons = null)
        {
            _reelEngineCount = reelEngineCount;
            IconIndexes = iconIndexes;
            _specialIcons = specialIcons;
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            Dictionary<int, FeatureDetectorBase> detectors = new Dictionary<int, FeatureDetectorBase>();
            // A count of 2 gives keys 0 and 1. A count of zero or less gives an empty dictionary.
            for (int i = 0; i < _reelEngineCount; i++)
            {
                detectors.Add(i, new WinLinesFeatureDetector());
            }

            return new MultiEngineFeatureDetector(detectors);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            Dictionary<int, FeatureDataBuilderBase> featureDataBuilders = new Dictionary<int, FeatureDataBuilderBase>();

            for (int i = 0; i < _reelEngineCount; i++)
            {
                featureDataBuilders.Add(i, new CashSlotFastCashWinLinesFeatureDataBuilder(IconIndexes, _specialIcons));
            }

            return new MultiEngineFeatureDataBuilder<global::BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines.WinLineDto>(featureDataBuilders);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            Dictionary<int, FeatureActionSourceBase> featureActionSource = new Dictionary<int, FeatureActionSourceBase>();

            for (int i = 0; i < _reelEngineCount; i++)
            {
                // The same special icons go in as tall icons. A null array becomes an empty one
                // there, while the data builder simply skips a null.
                featureActionSource.Add(i, new CashSlotFastCashWinLinesFeatureActionSource(_specialIcons));
            }

            return new MultiEngineFeatureActionSource<global::BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines.WinLineDto>(featureActionSource);
        }
    }
}
