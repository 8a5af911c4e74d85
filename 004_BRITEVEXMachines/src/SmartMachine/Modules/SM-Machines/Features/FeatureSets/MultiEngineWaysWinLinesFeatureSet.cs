/*
 * Builds the win lines feature set for several engines. It creates one detector, one ways data
 * builder and one action source per engine index, from 0 up to the engine count. Each dictionary
 * is wrapped in its multi-engine counterpart, typed on WinLineDto where generic. The engine count
 * comes from the first constructor argument, named animationOnWinId.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureSets
{
    public class MultiEngineWaysWinLinesFeatureSet : FeatureSetBase
    {
        private readonly int _enginesCount;
        private readonly int[] _specialIconsWithSound;

        /// <summary>
        /// Public field read each time the action sources are created, so it must be set before
        /// CreateFeatureActionSource runs for the value to reach them.
        /// </summary>
        public int[] TallIcons;

        public override bool ShouldWriteLog => false;

        public override string Id => "Win Lines";

        public MultiEngineWaysWinLinesFeatureSet(int animationOnWinId = 1, int[] specialIconsWithSound = null)
        {
            // Default 1 gives a single engine with key 0; 0 or less gives empty dictionaries.
            _enginesCount = animationOnWinId;
            _specialIconsWithSound = specialIconsWithSound;
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            var detectors = new Dictionary<int, FeatureDetectorBase>();
            // Keys are engine indexes; for example, a count of 2 yields keys 0 and 1.
            for (var i = 0; i < _enginesCount; i++)
            {
                detectors.Add(i, new WinLinesFeatureDetector());
            }

            return new MultiEngineFeatureDetector(detectors);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            var dataBuilders = new Dictionary<int, FeatureDataBuilderBase>();
            for (var i = 0; i < _enginesCount; i++)
            {
                dataBuilders.Add(i, new WaysWinLinesFeatureDataBuilder());
            }

            return new MultiEngineFeatureDataBuilder<WinLineDto>(dataBuilders);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            var actionSources = new Dictionary<int, FeatureActionSourceBase>();
            for (var i = 0; i < _enginesCount; i++)
            {
                actionSources.Add(i, new DefaultWinLinesFeatureActionSource(_specialIconsWithSound, TallIcons));
            }

            return new MultiEngineFeatureActionSource<WinLineDto>(actionSources);
        }
    }
}
