/*
 * Drives anticipation animations through the animation player's "AnticipationChannel" in response
 * to state-machine transitions and reel-engine events. OnStart subscribes the handlers and OnStop
 * removes the same set. Entering MakeRequest queues the prepare and start sets and marks assets
 * for clearing. Each reel bounce or reel stop then queues that reel's animation unless an
 * immediate stop suppresses it. SlotsStopped plays "End Set" and resets the flags, except when
 * free spins are about to start and KeepAnticipationBeforeStartFreeSpins is set; in that case
 * entering FreeSpin plays it instead.
 */
using Evtero.Actions.Interval;
using Evtero.Events;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.AnimationPlayer.Types;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component
{
    public class AnticipationComponent : FeatureSlotComponentBase, IFeatureCore
    {
        protected readonly IChannelControllable AnimationPlayer;
        /// <summary>
        /// The `as` cast yields null if the component does not implement IReelEngineEvent. It must
        /// implement it, because SubscribeOnReelEngineEvents dereferences it in OnStart.
        /// </summary>
        protected readonly IReelEngineEvent ReelEngineComponent;
        /// <summary>
        /// Filled by InitData. When true, a spin that wins free spins keeps its anticipation assets
        /// through SlotsStopped, and immediate stop no longer suppresses its reel animations.
        /// </summary>
        public bool KeepAnticipationBeforeStartFreeSpins;
        /// <summary>
        /// Set on entering ImmediatelyStop and cleared in StopAnticipation; ShouldBeSkipped reads
        /// it to drop per-reel animations for the rest of the spin.
        /// </summary>
        protected bool WasImmediatelyStopped;
        /// <summary>
        /// True from PrepareAnticipation until the next StopAnticipation that gets past the
        /// free-spin check, so "End Set" is queued there at most once per prepared spin.
        /// </summary>
        protected bool ShouldClearAssets;

        public AnticipationComponent(AnimationPlayerComponent animationPlayerComponent, ReelEngineComponent reelEngineComponent, ArtEngineComponent artMainEngineComponent = null)
            : base(reelEngineComponent, artMainEngineComponent)
        {
            AnimationPlayer = animationPlayerComponent.AnimationPlayer;
            ReelEngineComponent = reelEngineComponent as IReelEngineEvent;
        }

        protected override void OnStart()
        {
            base.OnStart();
            SubscribeOnReelEngineEvents();

            StateMachine.ImmediatelyStop.Entered += ImmediatelyStopPressed;
            StateMachine.MakeRequest.Entered += PrepareAnticipation;
            StateMachine.IdleToMakeRequest.Triggered += IdleToMakeRequest;
            StateMachine.FreeSpin.Entered += FreeSpinOnEntered;
        }

        protected override void OnStop()
        {
            UnsubscribeOnReelEngineEvents();
            StateMachine.ImmediatelyStop.Entered -= ImmediatelyStopPressed;
            StateMachine.MakeRequest.Entered -= PrepareAnticipation;
            StateMachine.IdleToMakeRequest.Triggered -= IdleToMakeRequest;
            StateMachine.FreeSpin.Entered -= FreeSpinOnEntered;
            // Base teardown runs last, after this component's handlers are detached, mirroring
            // OnStart where base setup runs first.
            base.OnStop();
        }

        /// <summary>
        /// Сабcрайбка на события анимации обхода
        /// </summary>
        protected virtual void SubscribeOnReelEngineEvents()
        {
            ReelEngineComponent.ReelDirectionChanged += PlayReelAnticipationOnBounce;
            ReelEngineComponent.ReelStopped += PlayReelAnticipationOnReelStopped;
            ReelEngineComponent.SlotsStopped += StopAnticipation;
        }

        /// <summary>
        /// Отписка от событий анимации обхода
        /// </summary>
        protected virtual void UnsubscribeOnReelEngineEvents()
        {
            ReelEngineComponent.ReelDirectionChanged -= PlayReelAnticipationOnBounce;
            ReelEngineComponent.ReelStopped -= PlayReelAnticipationOnReelStopped;
            ReelEngineComponent.SlotsStopped -= StopAnticipation;
        }

        /// <summary>
        /// Подповерждение, что была нажата кнопка "Немедленно"
        /// </summary>
        protected void ImmediatelyStopPressed()
        {
            WasImmediatelyStopped = true;
        }

        /// <summary>
        /// Остановить проигрывание любого анимационного ассета в цепочке АПИ-Слоя, Анимейшн-Слоя или ожидание тайм-аута
        /// </summary>
        protected virtual void StopAnticipation(EngineInfo info)
        {
            // Example: with the flag true, FreeSpinsWon 10 and NextSpinWillBeFreeSpin true, this
            // returns early. WasImmediatelyStopped and ShouldClearAssets are left as they were,
            // and FreeSpinOnEntered clears the assets later.
            if (KeepAnticipationBeforeStartFreeSpins &&
                CurrentResponse.Spin.FreeSpinsWon > 0 &&
                CurrentResponse.Spin.NextSpinWillBeFreeSpin)
            {
                return;
            }

            WasImmediatelyStopped = false;

            if (ShouldClearAssets)
            {
                ClearAssets();
            }

            ShouldClearAssets = false;
        }

        protected virtual void PrepareAnticipation()
        {
            ShouldClearAssets = true;
            // The series plays "Prepare animation" to completion before "Start Set".
            var animationBuilder = Actions.Builders.SeriesActionBuilder.CreateActionBuilder(2);
            animationBuilder.Add(FeaturesEventDto.GetAnimationById("AnticipationFeature", "Prepare animation"));
            animationBuilder.Add(FeaturesEventDto.GetAnimationById("AnticipationFeature", "Start Set"));
            AnimationPlayer.AddInChannel("AnticipationChannel", animationBuilder.Build());
            AnimationPlayer.PlayChannel("AnticipationChannel");
        }

        protected virtual void PlayReelAnticipationAnimation(int engineIndex, int reel, ReelEventTrigger reelEventTrigger)
        {
            if (ShouldBeSkipped())
            {
                return;
            }

            // Each call appends to the same channel, so reel animations queue behind whatever is
            // already in it.
            AnimationPlayer.AddInChannel("AnticipationChannel", GetAnticipationAction(engineIndex, reel, reelEventTrigger));
            AnimationPlayer.PlayChannel("AnticipationChannel");
        }

        protected virtual bool ShouldBeSkipped()
        {
            if (KeepAnticipationBeforeStartFreeSpins)
            {
                // Example: after an immediate stop, FreeSpinsWon 5 returns false and the reel
                // animations still play; FreeSpinsWon 0 returns true and they are skipped.
                return WasImmediatelyStopped && CurrentResponse.Spin.FreeSpinsWon == 0;
            }

            return WasImmediatelyStopped;
        }

        /// <summary>
        /// Вызывается при изменении направления вращения барабанов (отскок назад)
        /// </summary>
        protected void PlayReelAnticipationOnBounce(EngineInfo info, int reel)
        {
            PlayReelAnticipationAnimation(info.Index, reel, ReelEventTrigger.ReelDirectionChange);
        }

        /// <summary>
        /// Вызывается при остановке барабана
        /// </summary>
        protected void PlayReelAnticipationOnReelStopped(EngineInfo info, int reel)
        {
            PlayReelAnticipationAnimation(info.Index, reel, ReelEventTrigger.ReelStoped);
        }

        protected virtual void IdleToMakeRequest(Event e)
        {
            // Stops whatever is still playing in the channel when a new request starts, so a new
            // spin does not begin under it.
            if (AnimationPlayer.GetChannelState("AnticipationChannel").Status == ChannelStatus.Playing)
            {
                AnimationPlayer.StopChannel("AnticipationChannel");
            }
        }

        private void FreeSpinOnEntered()
        {
            // Skipped when there is no previous response; otherwise this plays the "End Set" that
            // StopAnticipation held back.
            if (KeepAnticipationBeforeStartFreeSpins && PreviousResponse != null)
            {
                ClearAssets();
            }
        }

        private void ClearAssets()
        {
            var clearAnticipationAction = FeaturesEventDto.GetAnimationById("AnticipationFeature", "End Set");
            AnimationPlayer.AddInChannel("AnticipationChannel", clearAnticipationAction);
            AnimationPlayer.PlayChannel("AnticipationChannel");
        }

        protected AbstractIntervalAction GetAnticipationAction(int engineIndex, int reel, ReelEventTrigger reelEventTrigger)
        {
            string pattern;
            if (reelEventTrigger == ReelEventTrigger.ReelDirectionChange)
            {
                pattern = "Anticipation On Bounce Each Reel Anim Set Id {0} {1}";
            }
            else if (reelEventTrigger == ReelEventTrigger.ReelStoped)
            {
                pattern = "Anticipation On Reel Stopped Each Reel Anim Set Id {0} {1}";
            }
            else
            {
                throw new ArgumentException("Incorrect ReelEventTrigger. Please configure it properly");
            }

            // Example: a bounce on engine 1, reel 3 gives "Anticipation On Bounce Each Reel Anim
            // Set Id 1 3". Any trigger other than bounce or stop has already thrown
            // ArgumentException above.
            string animationId = string.Format(pattern, engineIndex, reel);
            return FeaturesEventDto.GetAnimationById("AnticipationFeature", animationId);
        }

        public void InitData(Dictionary<string, object> data)
        {
            // A missing key leaves the value null and the flag false. Otherwise Convert.ToBoolean
            // accepts a bool or a "True"/"False" string and throws FormatException on other
            // strings.
            data.TryGetValue("keepAnticipationBeforeStartFreeSpins", out var keepAnticipationBefore);
            KeepAnticipationBeforeStartFreeSpins = keepAnticipationBefore != null && Convert.ToBoolean(keepAnticipationBefore);
        }
    }
}
