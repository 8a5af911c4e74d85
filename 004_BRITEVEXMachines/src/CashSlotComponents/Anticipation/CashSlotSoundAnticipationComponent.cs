/*
 * Plays anticipation animations through the "AnticipationChannel" as reels stop and closes them
 * when the whole slot stops. Handlers are attached in OnStart and detached in OnStop. Main-engine
 * reel and slot events are wired only when OnlyForIndependentMode is false. Independent-engine
 * events and the immediate-stop state are always wired. Each reel stop queues a per-field,
 * per-reel animation, preceded by the "Prepare animation" only on the first stop after a reset. A
 * slot-stop event resets the flags and queues the "End Set" animation.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Fsm;
using BRITEVEX.AnimationActions;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Component;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Anticipation
{
	internal class CashSlotSoundAnticipationComponent : AnticipationComponent
	{
		/// <summary>
		/// Read by both OnStart and OnStop, so set it before OnStart and keep it unchanged until
		/// OnStop. Otherwise the main-engine handlers can stay attached.
		/// </summary>
		public bool OnlyForIndependentMode = false;

		private readonly MultiIndependentReelEngineEventSystemComponent _independentReelEngineEventSystemComponent;

		/// <summary>
		/// Becomes true once "Prepare animation" is queued, so it is queued once per spin. It is
		/// reset when the slots stop.
		/// </summary>
		private bool _wereAnticipationSoundsPrepared;
		/// <summary>
		/// While true, PlayStopIconSound queues nothing. PlaySlotStoppingAnim clears it.
		/// </summary>
		private bool _wasSlotImmediatelyStopped;

		public CashSlotSoundAnticipationComponent(
			AnimationPlayerComponent animationPlayerComponent,
			MultiEngineReelEngineComponent multiEngineReelEngineComponent,
            MultiIndependentReelEngineEventSystemComponent independentReelEngineEventSystemComponent,
            ArtEngineComponent artMainEngineComponent = null) : base(
				animationPlayerComponent, 
				multiEngineReelEngineComponent, 
				artMainEngineComponent
			)
		{
			_independentReelEngineEventSystemComponent = independentReelEngineEventSystemComponent;

			_wereAnticipationSoundsPrepared = false;
			_wasSlotImmediatelyStopped = false;
        }

        protected override void OnStart()
        {
			if (!OnlyForIndependentMode)
			{
				ReelEngineComponent.ReelDirectionChanged += ReelEngineReelDirectionChange;
				ReelEngineComponent.SlotsStopped += OnSlotsStopped;
			}

            _independentReelEngineEventSystemComponent.ReelStopped += OnReelStopped;
            _independentReelEngineEventSystemComponent.SlotsStopped += OnIndependentSlotsStopped;

			StateMachine.ImmediatelyStop.Entered += ImmediatelyStopPressed;
        }

		protected override void OnStop()
		{
			if (!OnlyForIndependentMode)
			{
                ReelEngineComponent.ReelDirectionChanged -= ReelEngineReelDirectionChange;
                ReelEngineComponent.SlotsStopped -= OnSlotsStopped;
			}


            _independentReelEngineEventSystemComponent.ReelStopped -= OnReelStopped;
            _independentReelEngineEventSystemComponent.SlotsStopped -= OnIndependentSlotsStopped;

            StateMachine.ImmediatelyStop.Entered -= ImmediatelyStopPressed;
        }

		/// <summary>
		/// Independent reels report only a reel index, so the game field comes from the current
		/// response.
		/// </summary>
		private void OnReelStopped(int reel)
		{
			var gameFieldIndex = GetActiveGameField();
			PlayStopIconSound(gameFieldIndex, reel);
		}

		/// <summary>
		/// A direction change on the main engine is treated as a reel stop on game field 0.
		/// </summary>
		private void ReelEngineReelDirectionChange(EngineInfo a, int reel)
		{
			PlayStopIconSound(0, reel);
		}

		private void OnSlotsStopped(EngineInfo a)
		{
            PlaySlotStoppingAnim();
        }

        private void OnIndependentSlotsStopped()
        {
            PlaySlotStoppingAnim();
        }

        /// <summary>
        /// Example: with both flags false, a stop at field 1, reel 3 queues "Prepare animation"
        /// then "Anticipation On Bounce Each Reel Anim Set Id 1 3". A later stop at reel 4 queues
        /// only "... 1 4". Both are wrapped in one QuickSeriesAction and then played.
        /// </summary>
        private void PlayStopIconSound(int gameFieldIndex, int reel)
		{
			if (!_wasSlotImmediatelyStopped)
			{
                var actions = new List<AbstractIntervalAction>();

				if (!_wereAnticipationSoundsPrepared)
				{
                    actions.Add(FeaturesEventDto.GetAnimationById("AnticipationFeature", "Prepare animation"));
                    _wereAnticipationSoundsPrepared = true;
				}

                actions.Add(FeaturesEventDto.GetAnimationById("AnticipationFeature", $"Anticipation On Bounce Each Reel Anim Set Id {gameFieldIndex} {reel}"));

                AnimationPlayer.AddInChannel("AnticipationChannel", new QuickSeriesAction(actions, true));
                AnimationPlayer.PlayChannel("AnticipationChannel");
			}
		}

        private void PlaySlotStoppingAnim()
        {
			// Both flags are cleared before "End Set" is queued, so the next spin prepares again
			// and reel sounds are allowed again.
			_wereAnticipationSoundsPrepared = false;
			_wasSlotImmediatelyStopped = false;

            var endSet = FeaturesEventDto.GetAnimationById("AnticipationFeature", "End Set");
            AnimationPlayer.AddInChannel("AnticipationChannel", endSet);
            AnimationPlayer.PlayChannel("AnticipationChannel");
        }

        private int GetActiveGameField()
		{
			// Takes the "RespinMode" value of the first FEATURE_MODE state and falls back to 1
			// when there is none. Example: no FEATURE_MODE states gives game field 1.
			var result = CurrentResponse.FeatureStates
				.Where(fs => fs.FeatureType == "FEATURE_MODE")
				.Select(fs => fs.GetFeatureStateValue("RespinMode", System.Convert.ToInt32))
				.DefaultIfEmpty(1).First();
			return result;
		}
	}
}
