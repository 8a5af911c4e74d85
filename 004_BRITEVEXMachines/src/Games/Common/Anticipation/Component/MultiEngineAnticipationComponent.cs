/*
 * Extends anticipation to several reel engines (game fields). Each engine gets its own channel
 * named from its index, registered on first use. It listens to the multi-engine reel component
 * instead of the base engine. It counts accelerated against stopped slot sets, so the base stop
 * logic runs only when the last engine stops. Every path is gated on the "AnticipationFeature"
 * builder being available.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Actions.Builders;
    using AnimationPlayer;
    using BRITEVEX.AnimationPlayer.Contracts;
    using BRITEVEX.AnimationPlayer.Types;
    using Components;
    using global::BRITEVEX.Machines.Slots.Components;
    using global::BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
    using global::BRITEVEX.Machines.Slots.Components.MultiEngine;
    using Data;
    using Logic;
    using Evtero.Actions.Interval;
    using Evtero.Events;
    using SlotEngine.ArtEngine.Core;

    public class MultiEngineAnticipationComponent : AnticipationComponent
    {
        /// <summary>
        /// Engine 2 maps to "EnginesAnticipationChannelId2".
        /// </summary>
        private const string EnginesAnticipationChannelIdPattern = "EnginesAnticipationChannelId{0}";

        /// <summary>
        /// Channel ids used so far, each added once and never removed; IdleToMakeRequest walks them
        /// to stop playback.
        /// </summary>
        private readonly List<string> _channels;

        private readonly MultiEngineReelEngineComponent _multiEngineReelEngineComponent;
        /// <summary>
        /// Each SlotsAccelerated adds one and each SlotsStopped subtracts one. Example: two engines
        /// accelerate (2); the first stop gives 1 and nothing happens, and the second gives 0 and
        /// calls StopAnticipation.
        /// </summary>
        private int _spinningSlotsAmount;
        /// <summary>
        /// When true, per-reel animations still play after an immediate stop that ShouldBeSkipped
        /// would otherwise suppress.
        /// </summary>
        public bool KeepAnticipationAfterImmediatelyStopping;
        /// <summary>
        /// When null, every engine plays anticipation; otherwise only engines whose index equals
        /// some config's GameFieldId do.
        /// </summary>
        public IReadOnlyList<AnticipationBaseTypeConfig> AnticipationConfigs;

        public MultiEngineAnticipationComponent(
            AnimationPlayerComponent animationPlayerComponent,
            ReelEngineComponent reelEngineComponent,
            MultiEngineReelEngineComponent multiEngineReelEngineComponent,
            ArtEngineComponent artMainEngineComponent = null)
            : base(animationPlayerComponent, reelEngineComponent, artMainEngineComponent)
        {
            _multiEngineReelEngineComponent = multiEngineReelEngineComponent;
            _spinningSlotsAmount = 0;
            _channels = new List<string>();
        }

        /// <summary>
        /// Replaces the base subscriptions entirely, so the base ReelEngineComponent events are not
        /// handled and StopAnticipation is reached only through TryStopAnticipation.
        /// </summary>
        protected override void SubscribeOnReelEngineEvents()
        {
            _multiEngineReelEngineComponent.SlotsAccelerated += OnSlotsAccelerated;
            _multiEngineReelEngineComponent.ReelDirectionChanged += PlayReelAnticipationOnBounce;
            _multiEngineReelEngineComponent.ReelStopped += PlayReelAnticipationOnReelStopped;
            _multiEngineReelEngineComponent.SlotsStopped += TryStopAnticipation;
        }

        protected override void UnsubscribeOnReelEngineEvents()
        {
            _multiEngineReelEngineComponent.SlotsAccelerated -= OnSlotsAccelerated;
            _multiEngineReelEngineComponent.ReelDirectionChanged -= PlayReelAnticipationOnBounce;
            _multiEngineReelEngineComponent.ReelStopped -= PlayReelAnticipationOnReelStopped;
            _multiEngineReelEngineComponent.SlotsStopped -= TryStopAnticipation;
        }

        protected override void PrepareAnticipation()
        {
            if (FeaturesEventDto.GetFeatureBuilderInfo("AnticipationFeature").IsAvailable)
            {
                base.PrepareAnticipation();
            }
        }

        protected override void PlayReelAnticipationAnimation(int engineIndex, int reel, ReelEventTrigger reelEventTrigger)
        {
            if (FeaturesEventDto.GetFeatureBuilderInfo("AnticipationFeature").IsAvailable &&
                ShouldPlayOnEngine(engineIndex))
            {
                if (ShouldBeSkipped() && !KeepAnticipationAfterImmediatelyStopping)
                {
                    return;
                }

                string channelId = GetChannelIdForGameField(engineIndex);
                if (!_channels.Contains(channelId))
                {
                    _channels.Add(channelId);
                }

                AnimationPlayer.AddInChannel(channelId, GetAnticipationAction(engineIndex, reel, reelEventTrigger));
                AnimationPlayer.PlayChannel(channelId);
            }
        }

        private bool ShouldPlayOnEngine(int engineIndex)
        {
            return AnticipationConfigs == null ||
                AnticipationConfigs.Any(c => c.GameFieldId == engineIndex);
        }

        /// <summary>
        /// Stops only the per-engine channels; the base "AnticipationChannel" filled by
        /// PrepareAnticipation is not stopped here.
        /// </summary>
        protected override void IdleToMakeRequest(Event e)
        {
            foreach (string ch in _channels)
            {
                if (AnimationPlayer.GetChannelState(ch).Status == ChannelStatus.Playing)
                {
                    AnimationPlayer.StopChannel(ch);
                }
            }
        }

        private void TryStopAnticipation(EngineInfo engineInfo)
        {
            // The decrement happens even when the feature is unavailable, which keeps the count in
            // step with the accelerations.
            _spinningSlotsAmount--;
            if (_spinningSlotsAmount == 0 &&
                FeaturesEventDto.GetFeatureBuilderInfo("AnticipationFeature").IsAvailable)
            {
                StopAnticipation(engineInfo);
            }
        }

        private void OnSlotsAccelerated(EngineInfo engineInfo)
        {
            _spinningSlotsAmount++;
        }

        private static string GetChannelIdForGameField(int engineIndex)
        {
            return string.Format(EnginesAnticipationChannelIdPattern, engineIndex);
        }
    }
}
