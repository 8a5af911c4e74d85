/*
 * Scans every cell of the current view reels and collects a RandomWildInfo for each cell the
 * injected filter accepts. The filter receives the configured wild icon ids and the cell's reel,
 * row and linear position. Because the filter decides what counts, one builder serves several
 * rules. When no cell is accepted, the result is null rather than an empty DTO.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.RandomWild;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RandomWild {
    public class RandomWildFeatureDataBuilder: FeatureDataBuilderBase {
        private readonly int[] _randomWildIconIds;
        private readonly Func<IResponseFeatureContext, int[], int, int, int, bool> _randomWildFeatureFilter;

        /// <summary>
        /// The id array and the filter are checked up front, throwing ArgumentException when the
        /// array is null or empty or the filter is null, so later code uses them without checks.
        /// </summary>
        public RandomWildFeatureDataBuilder(Func<IResponseFeatureContext, int[], int, int, int, bool> randomWildFeatureFilter, int[] randomWildIconIds) {
            if (randomWildIconIds == null || randomWildIconIds.Length == 0) {
                throw new ArgumentException("Parameter 'randomWildIconIds' can't be null or empty.");
            }
            if (randomWildFeatureFilter == null) {
                throw new ArgumentException("Parameter 'randomWildFeatureFilter' can't be null");
            }
            _randomWildFeatureFilter = randomWildFeatureFilter;
            _randomWildIconIds = randomWildIconIds;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext) {
            return CustomCalculateModelDtoCore(featureContext);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto) {
            // Cast, not copy; a null model DTO passes through.
            return (RandomWildFeatureModelDto) featureModelDto;
        }

        protected IFeatureModelDto CustomCalculateModelDtoCore(IResponseFeatureContext featureContext) {
            RandomWildFeatureModelDto freeSpinWildReelsFeatureDto = null;
            List<RandomWildInfo> randomWildInfos = new List<RandomWildInfo>();
            for (int reelIndex = 0; reelIndex < featureContext.CurrentResponse.ViewReels.Count; reelIndex++) {
                for (int lineIndex = 0; lineIndex < featureContext.CurrentResponse.ViewReels[reelIndex].Count; lineIndex++) {
                    // The linear index is built with the reel count as its dimension argument, and
                    // it is the value a filter may compare against win line icon indexes.
                    int iconPosition = LinearMatrixUtils.GetLinearIndex(reelIndex, lineIndex,
                                                                        featureContext.CurrentResponse.ViewReels.Count);
                    if (_randomWildFeatureFilter(featureContext, _randomWildIconIds, reelIndex, lineIndex,
                                                iconPosition)) {
                        // The recorded id is the icon actually on the cell, not an entry from the
                        // configured id list.
                        int triggerIconId = featureContext.CurrentResponse.ViewReels[reelIndex][lineIndex];
                        randomWildInfos.Add(CreateRandomWildInfo(triggerIconId, iconPosition, reelIndex, lineIndex));
                    }
                }
            }
            if (randomWildInfos.Count > 0) {
                freeSpinWildReelsFeatureDto = CreateRandomWildFeatureModelDto(randomWildInfos);
            }
            return freeSpinWildReelsFeatureDto;
        }

        /// <summary>
        /// Overridable hooks let a subclass carry extra data per cell or per DTO.
        /// </summary>
        protected virtual RandomWildInfo CreateRandomWildInfo(int triggerIconId, int iconPosition, int reel, int line) {
            return new RandomWildInfo(triggerIconId, iconPosition, reel, line);
        }

        protected virtual RandomWildFeatureModelDto CreateRandomWildFeatureModelDto(List<RandomWildInfo> randomWildFeatures) {
            return new RandomWildFeatureModelDto(randomWildFeatures);
        }
    }
}
