/*
 * Extends the win-line feature set to several engines: each of the three factory overrides builds
 * one per-engine part for engine indices 0 to EnginesCount - 1 and wraps them, keyed by index, in
 * a multi-engine detector, data builder or action source. The per-engine factories are virtual, so
 * a subclass can replace each part, and only the data builder gets engine-specific input: that
 * engine's line mapping and index plus the shared filter, sorter and joint flag.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination
{
    using Abstract;
    using Builders.MultiEngine;
    using Builders.WinLines;
    using Contract;
    using Detectors.MultiEngine;
    using Dto.WinLines;
    using System.Collections.Generic;
    using Networking.Infos;
    using global::BRITEVEX.Machines.Slots.Components.MultiEngine;

    public class MultiEngineWinLineCombinationFeatureSet : WinLineCombinationFeatureSet
    {
        protected readonly bool WithJoints;
        protected readonly int EnginesCount;
        /// <summary>
        /// Indexed by engine number, so it needs at least EnginesCount entries or creating the data
        /// builder throws.
        /// </summary>
        protected readonly WinLinesMapping[] WinLinesMapping;
        protected readonly IWinLineCombinationFilter Filter;
        protected readonly IComparer<CombinationInfo> Sorter;

        /// <summary>
        /// Read only when the action sources are created, so it takes effect only if assigned
        /// before that.
        /// </summary>
        public int[] TallIcons;
        public override bool ShouldWriteLog => false;

        /// <summary>
        /// Within this class the filter, sorter and joint flag reach only the per-engine data
        /// builders; the base receives just the icon provider and sound icons.
        /// </summary>
        public MultiEngineWinLineCombinationFeatureSet(WinLinesMapping[] winLinesMapping,
                                                       IIconsProvider iconsOnGeneralWin = null,
                                                       int[] specialIconsWithSound = null,
                                                       int enginesCount = 1,
                                                       IWinLineCombinationFilter filter = null,
                                                       IComparer<CombinationInfo> sorter = null,
                                                       bool withJoints = true) : base(iconsOnGeneralWin, specialIconsWithSound)
        {
            EnginesCount = enginesCount;
            WinLinesMapping = winLinesMapping;
            Filter = filter;
            Sorter = sorter;
            WithJoints = withJoints;
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            var winLineCombinationFeatureDetectorsByEngine = new Dictionary<int, FeatureDetectorBase>();

            // One detector per engine; with 2 engines the keys are 0 and 1.
            for (var i = 0; i < EnginesCount; i++)
            {
                winLineCombinationFeatureDetectorsByEngine.Add(i, CreateCombinationFeatureDetector());
            }

            return new MultiEngineFeatureDetector(winLineCombinationFeatureDetectorsByEngine);
        }

        protected virtual FeatureDetectorBase CreateCombinationFeatureDetector()
        {
            return new WinLineCombinationFeatureDetector();
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            var winLineCombinationDataBuilderByEngine = new Dictionary<int, FeatureDataBuilderBase>();

            for (var i = 0; i < EnginesCount; i++)
            {
                winLineCombinationDataBuilderByEngine.Add(i, CreateCombinationFeatureDataBuilder(i));
            }

            return new MultiEngineFeatureDataBuilder<WinLineDto>(winLineCombinationDataBuilderByEngine);
        }

        protected virtual FeatureDataBuilderBase CreateCombinationFeatureDataBuilder(int engine)
        {
            // The engine index selects the line mapping and is also passed as the builder's game
            // field index.
            return new WinLineCombinationDataBuilder(IconsOnGeneralWin, WinLinesMapping[engine], engine, Filter, Sorter, WithJoints);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            var winLineCombinationFeatureActionSourceByEngine = new Dictionary<int, FeatureActionSourceBase>();

            for (var i = 0; i < EnginesCount; i++)
            {
                winLineCombinationFeatureActionSourceByEngine.Add(i, CreateCombinationFeatureActionSource());
            }

            return new MultiEngineFeatureActionSource<WinLineDto>(winLineCombinationFeatureActionSourceByEngine);
        }

        protected virtual FeatureActionSourceBase CreateCombinationFeatureActionSource()
        {
            return new DefaultWinLinesFeatureActionSource(SpecialIconsWithSound, TallIcons);
        }
    }
}
