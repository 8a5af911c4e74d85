/*
 * Computes the progressive meter model for one feature state id: where the fill animation starts
 * and stops, how long it runs, and which meter sizes apply. The start is the previous response's
 * state, or 0 when there is none. The stop is the current state, or the full meter when progress
 * went backwards, or the old size when the meter size changed. Duration is the number of steps
 * times ProgressMoveDuration, and the same object is returned as the view DTO.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ProgressiveMeter;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ProgressiveMeter {
    public class ProgressiveMeterDataBuilder : FeatureDataBuilderBase {
        protected readonly int FeatureStateId;
        protected readonly float ProgressMoveDuration;

        /// <summary>
        /// progressMoveDuration is the time per unit of progress, not the total duration.
        /// </summary>
        public ProgressiveMeterDataBuilder(int featureStateId, float progressMoveDuration) {
            FeatureStateId = featureStateId;
            ProgressMoveDuration = progressMoveDuration;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext) {
            int finalProgressSize = featureContext.CurrentResponse.Progressive.GetProgressState(FeatureStateId);
            int previousProgressState = featureContext.PreviousResponse != null
                                            ? featureContext.PreviousResponse.Progressive.GetProgressState(FeatureStateId)
                                            : 0;
            int currentProgressSize = featureContext.CurrentResponse.Progressive.GetProgressSize(FeatureStateId);
            // A previous state above the current one means the meter rolled over, so the fill runs
            // to the full current size. Example: size 10, previous 8, current 1 gives 10 and 2
            // steps; previous 3, current 5 gives 5 and 2 steps.
            int progressIntervalValue = previousProgressState > finalProgressSize ? currentProgressSize : finalProgressSize;

            float progressMoveDuration = GetProgressDuration(progressIntervalValue, previousProgressState);

            int previousProgressSize = GetPreviousProgressSize(featureContext);
            // When the size changed between responses the fill runs to the old size instead; with
            // no previous response both sizes come from the current response, so this branch is
            // skipped.
            if (previousProgressSize != currentProgressSize) {
                progressMoveDuration = GetProgressDuration(previousProgressSize, previousProgressState);
                progressIntervalValue = previousProgressSize;
            }

            return CreateProgressiveMeterDto(previousProgressState, progressIntervalValue, finalProgressSize, currentProgressSize,
                                             progressMoveDuration, previousProgressSize, featureContext);
        }

        protected virtual ProgressiveMeterDto CreateProgressiveMeterDto(int previousProgressValue, int currentProgressValue, int finalProgressValue, int progressSize, float progressMoveDuration, int previousProgressSize, IResponseFeatureContext featureContext){
            return new ProgressiveMeterDto(previousProgressValue, currentProgressValue, finalProgressValue, progressSize,
                                           progressMoveDuration, previousProgressSize);
        }

        /// <summary>
        /// Example: arguments 10 and 8 with ProgressMoveDuration 0.2 give 0.4; an equal pair gives
        /// 0.
        /// </summary>
        protected virtual float GetProgressDuration(int previousProgressSize, int previousProgressValue) {
            return (previousProgressSize - previousProgressValue) * ProgressMoveDuration;
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto) {
            // The model DTO is cast, not copied, so it must also implement IFeatureViewDto.
            return (IFeatureViewDto) featureModelDto;
        }

        private int GetPreviousProgressSize(IResponseFeatureContext featureContext) {
            if (featureContext.PreviousResponse != null) {
                return featureContext.PreviousResponse.Progressive.GetProgressSize(FeatureStateId);
            }
            return featureContext.CurrentResponse.Progressive.GetProgressSize(FeatureStateId);
        }
    }
}
