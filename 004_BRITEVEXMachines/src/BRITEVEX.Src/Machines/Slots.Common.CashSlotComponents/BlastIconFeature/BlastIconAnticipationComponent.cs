/*
 * Records the reel and line from each blast anticipation start event and subscribes to the reel
 * engine's icon reel stop notification. When that reel and line stop, it unsubscribes and plays
 * the BlastIconFeature "End Set" in a temporary channel. Every handled event first refreshes the
 * cached feature DTO, which supplies that animation.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes;



namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature
{
    public class BlastIconAnticipationComponent : SlotComponentBase
    {
        private readonly IChannelControllable _animationPlayer;

        private readonly MultiIndependentReelEngineEventSystemComponent _reelEngineEventComponent;

        /// <summary>
        /// These hold the cell from the last start event; its GameFieldId is not stored.
        /// </summary>
        private int _anticipatedReelId;
        private int _anticipatedLineId;

        private FeaturesEventDto _featuresEventDto;

        public BlastIconAnticipationComponent(AnimationPlayerComponent animationPlayerComponent, MultiIndependentReelEngineEventSystemComponent reelEngineEventComponent)
        {
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
            _reelEngineEventComponent = reelEngineEventComponent;
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Refreshed before the event type is checked, so the DTO is current when the stop
            // callback looks up "End Set".
            _featuresEventDto = new GetFeatureDtoFromEventCommand(e,_featuresEventDto).GetCommandResult<FeaturesEventDto>();
            var anticipationStart = e as BlastIconAnticipationStartEvent;
            if (anticipationStart != null)
            {
                _anticipatedReelId = anticipationStart.ReelId;
                _anticipatedLineId = anticipationStart.LineId;
                PlayBlastAnticipation();
            }

            return base.HandleEvent(e);
        }

        private void StopAnticipationOnReel(int reel, int line)
        {
            // Stops at other cells are ignored and the subscription stays, so the frame ends only
            // when the anticipated cell stops.
            if (_anticipatedReelId == reel && _anticipatedLineId == line)
            {
                _reelEngineEventComponent.IconReelStopped -= StopAnticipationOnReel;
                _animationPlayer
                    .PlayInTemporaryChannel(_featuresEventDto.GetAnimationById("BlastIconFeature", "End Set"));
            }
        }

        private void PlayBlastAnticipation()
        {
            _reelEngineEventComponent.IconReelStopped += StopAnticipationOnReel;
        }
    }

    /// <summary>
    /// Carries the cell where the anticipation frame is shown; it is dispatched by the feature's
    /// anticipation animation.
    /// </summary>
    public class BlastIconAnticipationStartEvent : IEvent
    {
        public readonly int ReelId;
        public readonly int LineId;
        public readonly int GameFieldId;

        public BlastIconAnticipationStartEvent(int reelId, int lineId, int gameFieldId)
        {
            ReelId = reelId;
            LineId = lineId;
            GameFieldId = gameFieldId;
        }
    }
}
