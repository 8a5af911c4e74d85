/*
 * Supplies the acceleration settings used when a reel stops, taken from the anticipation feature's
 * model. HandleEvent keeps the latest feature data from each incoming event and caches that
 * feature's model. The stop-reel override then hands the cached model to the static
 * GetStopReelAccelerationInfo. That method picks an anticipation event and a state for the reel,
 * and returns null when the state has no continuous time set.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using Core.Controllers.Infra.Events;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.CustomBehavior
{
    public class AnticipatingReelsActionDataBuilderComponent : ReelsActionDataBuilderComponent
    {
        /// <summary>
        /// Passed back into GetFeatureDtoFromEventCommand on each event, so the command receives
        /// the previously stored feature data along with the new event.
        /// </summary>
        private FeaturesEventDto _featuresEventDto;
        /// <summary>
        /// Cached anticipation model, read by CreateStopReelAccelerationInfo; it stays unset until
        /// an event yields feature data.
        /// </summary>
        private AnticipationModelDto _modelDto;

        protected override bool HandleEvent(IEvent e)
        {
            // The model is refreshed before base.HandleEvent runs, so any stop-reel info built
            // during the base handling already sees the new model.
            _featuresEventDto = new GetFeatureDtoFromEventCommand(e, _featuresEventDto).GetCommandResult<FeaturesEventDto>();
            if (_featuresEventDto != null)
            {
                IFeatureBuilderGeneralInfo featureBuilderGeneralInfo = _featuresEventDto.GetFeatureBuilderInfo("AnticipationFeature");
                _modelDto = (AnticipationModelDto)featureBuilderGeneralInfo.FeatureModelDto;
            }

            return base.HandleEvent(e);
        }

        protected override ReelStopAnimationInfo.AccelerationInfo CreateStopReelAccelerationInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimationInfos, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelStopAnimationInfo.HighlightInfo highlightInfo, ReelsActionsContext context)
        {
            // Only the reel info and context are used here; the other animation infos, trigger and
            // highlight arguments are ignored.
            return GetStopReelAccelerationInfo(_modelDto, reelInfo, context);
        }

        public static ReelStopAnimationInfo.AccelerationInfo GetStopReelAccelerationInfo(AnticipationModelDto modelDto, ReelStopAnimationInfo.ReelInfo reelInfo, ReelsActionsContext context)
        {
            ReelStopAnimationInfo.AccelerationInfo accelerationInfo = null;
            int reelNumber = reelInfo.ReelNumber;
            // Reel 0 reads event 0 and any later reel n reads event n-1. For example, reel 3 reads
            // AnticipationEvents[2] but still indexes that event's States by its own number, 3.
            int anticipationEventIndex = (reelNumber == 0) ? reelNumber : reelNumber - 1;
            AnticipationEvent anticipationConditions = modelDto.AnticipationEvents[anticipationEventIndex];
            int durationAccelerate = anticipationConditions.States[reelNumber].AnticipationAccelerateTime;

            int additionalTimeInContinuous = anticipationConditions.States[reelNumber].AdditionalTimeInContinuous;
            // A value of -1 means no acceleration for this reel, and the method returns null. Stop
            // steps such as DelayStopReelFunc treat a null Acceleration as a normal stop.
            if (additionalTimeInContinuous != -1)
            {
                // Speed goes on the vertical axis of the vector; the acceleration sound comes from
                // the context's sound model.
                accelerationInfo = new ReelStopAnimationInfo.AccelerationInfo(
                    new Vector2D(0.0f, anticipationConditions.States[reelNumber].Speed),
                    durationAccelerate,
                    additionalTimeInContinuous,
                    context.SoundModel.GetReelAccelerationSound());
            }

            return accelerationInfo;
        }
    }
}
