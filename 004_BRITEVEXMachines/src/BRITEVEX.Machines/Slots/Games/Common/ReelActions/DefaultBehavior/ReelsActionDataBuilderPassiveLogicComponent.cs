/*
 * Builds the reel start and stop animation descriptions for a spin and dispatches them as events
 * through the slot event dispatcher. Each request first builds a ReelsActionsContext holding the
 * anticipation config, reel engine, anticipator activator, and a spin config and sound model
 * picked from the slot state and the previous response. It then walks the reels in order; each
 * reel's entry may depend on the entries already built for earlier reels. For a stop, each reel
 * runs a fixed chain: icons, trigger icon, reel info, highlight, acceleration, blink. Once a
 * "SlotCompletingEvent" arrives, stop requests are ignored, and nothing in this class clears that
 * flag again.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Controllers.Infra.Events;
using Linq.Extras;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using SlotMachine.Outcome.ResultActions.ReelActions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior
{
	public class ReelsActionDataBuilderPassiveLogicComponent : SlotComponentBase
	{
		/// <summary>
		/// Only consulted in autospins outside free spins: true selects the regular spin config and
		/// sound model, while the default false selects the free-spin ones.
		/// </summary>
		private bool _useRegularSpinConfigForAutoSpin;
		/// <summary>
		/// Set by HandleEvent on "SlotCompletingEvent" and read only by ProccessStopRequest; it is
		/// never reset here.
		/// </summary>
		private bool _isGameCompleted;

		public IMultiEngineSwitcher EngineSwitcher { get; set; }
		/// <summary>
		/// Its TryReplaceIcons runs once per stop build, before the view reels are copied per reel.
		/// </summary>
		public IIconReplacer StopIconsReplacer { get; set; } = new StubIconReplacer();

		// В этом классе цепочка расчета данных для старта и остановки разделена на части для того, чтобы дальнейшие классы наследники
		// могли переопределить, только ту часть, что им нужна и не переопределять длинные полотна сломающие override и не соответствующие принципу DRY

		public void ProccessStartRequest(SpinResponseEx current, SpinResponseEx previous)
		{
			// Start requests are not blocked by _isGameCompleted; only stop requests check it.
			GameEnvironment.SlotEventDispatcher.Dispatch(new ReelsActionStartEvent(CalculateReelsStartAnimationDto(current, previous)));
		}

		public void ProccessStopRequest(SpinResponseEx current, SpinResponseEx previous)
		{
			// Если запущен бонус, то реелов уже нет и пытаться остановить их, значит уронить игру.
			if (_isGameCompleted)
			{
				// Nothing is dispatched at all, so listeners get no stop event for this spin.
				return;
			}
			GameEnvironment.SlotEventDispatcher.Dispatch(new ReelsActionStopEvent(CalculateReelsStopAnimationDto(current, previous)));
		}

		public void SetRegularSpinConfigForAutoSpin(bool value)
		{
			 // Takes effect the next time a start or stop context is built, because the config is
			 // picked per request.
			 _useRegularSpinConfigForAutoSpin = value;
		}

		protected override bool HandleEvent(IEvent e)
		{
			// The flag is raised, but the event still goes on to the base handler like every other
			// event.
			if (SimpleEventWithId.IsSimpleEvent(e, "SlotCompletingEvent"))
			{
				_isGameCompleted = true;
			}
			return base.HandleEvent(e);
		}

		/// <summary>
		/// Virtual, so a subclass can take anticipation settings from somewhere other than the game
		/// config.
		/// </summary>
		protected virtual IAnticipationConfig GetAnticipationConfig()
		{
			return GameEnvironment.GameConfig.AnticipationConfig;
		}

		/// <summary>
		/// Despite its name, this returns gameConfig.FreeSpinConfig whenever GetObjectBySlotState
		/// picks the free-spin branch.
		/// </summary>
		protected ISpinConfig GetRegularSpinConfig(SlotStateProvider slotStateProvider, bool isFreeSpinsInterupted, IGameConfig gameConfig)
		{
			return GetObjectBySlotState(slotStateProvider, isFreeSpinsInterupted, gameConfig.FreeSpinConfig, gameConfig.RegularSpinConfig);
		}

		protected IReelSoundModel GetRegularSoundModel(SlotStateProvider slotStateProvider, bool isFreeSpinsInterupted, IReelSoundModel freeSpinSoundModel, IReelSoundModel regularSpinSoundModel)
		{
			return GetObjectBySlotState(slotStateProvider, isFreeSpinsInterupted, freeSpinSoundModel, regularSpinSoundModel);
		}

		protected virtual bool FreeSpinWasNotInterrupted(SpinResponseEx current, SpinResponseEx previous)
		{
			// A null previous gives false. A previous response with 0 free spins gives true only
			// if the current one begins free spins, and one with any free spins gives true. The
			// result is passed on as isFreeSpinsInterupted, where true selects the free-spin
			// object.
			return previous != null && (previous.FreeSpins.Count == 0 && current.FreeSpins.IsBegin || previous.FreeSpins.Count > 0);
		}

		protected virtual bool NeedCreateBlinkIconInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, 
			ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelStopAnimationInfo.HighlightInfo highlightInfo, ReelStopAnimationInfo.AccelerationInfo accelerationInfo, ReelsActionsContext context)
		{
			// By default the acceleration result is ignored; a blink needs only a trigger icon and
			// a highlight on this reel.
			return highlightInfo != null 
			       && triggerIconInfo != null;
		}

		protected virtual bool NeedCreateHighlightInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations,
			ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelsActionsContext context)
		{
			// NOTE: подсвечивать не нужно, если не выпала комбинированная
			return triggerIconInfo != null
			       // NOTE: и этот рил является рилом, который завершает выигрышную комбинацию
			       && ReelsStopAnimationDtoAnalyzer.IsReelLastForCurrentTriggerWinCombination(reelStopAnimations, triggerIconInfo);
		}

		protected virtual bool NeedCreateAccelerationInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations,
			ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.HighlightInfo highlightInfo, ReelsActionsContext context)
		{
			// The reel must be listed in some anticipation reel set, and the analyzer check over
			// the triggered icon attempts must pass. reelStopAnimations holds only the reels built
			// before this one. The trigger icon and highlight are unused by default.
			return reelInfo.IsAnticipatedInConfig
			       && ReelsStopAnimationDtoAnalyzer.IsReelLastForAnyWinCombination(context.AnticipationConfig, ReelsStopAnimationDtoAnalyzer.GetAllTriggeredIconsAttempts(reelStopAnimations, reelInfo));
		}

		protected virtual ReelsStartAnimationDto CalculateReelsStartAnimationDto(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
		{
			var context = CreateStartReelsActionsContext(currentResponse, previousResponse);
			// Each request yields exactly one engine DTO, wrapped in a one-element array.
			return new ReelsStartAnimationDto(new[]
			{
				CreateReelsStartAnimationDto(BuildEngineReelStartAnimationInfos(currentResponse.ViewReels, context, currentResponse.FreeSpinModeId), context)
			});
		}

		protected virtual ReelsActionsContext CreateStartReelsActionsContext(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
		{
			var wasNotInterrupted = FreeSpinWasNotInterrupted(currentResponse, previousResponse);

			return new ReelsActionsContext(GetAnticipationConfig(), GameEnvironment.ReelEngine, GameEnvironment.AnticipatorActivator,
				GetRegularSpinConfig(GameEnvironment.SlotState, wasNotInterrupted, GameEnvironment.GameConfig),
				GetRegularSoundModel(GameEnvironment.SlotState, wasNotInterrupted, GameEnvironment.FreeSpinSoundModel, GameEnvironment.RegularSpinSoundModel));
		}

		protected virtual IReadOnlyList<ReelStartAnimationInfo> BuildEngineReelStartAnimationInfos(List<List<int>> viewReels, ReelsActionsContext context, int freeSpinModeId)
		{
			// The reel count comes from the engine's reel config, not from viewReels, so viewReels
			// must have at least that many columns.
			var reelStartAnimationInfos = new List<ReelStartAnimationInfo>(context.ReelEngine.ReelConfig.ReelCount);

			for (int reel = 0; reel < context.ReelEngine.ReelConfig.ReelCount; reel++)
			{
				// ToArray hands each hook a separate copy of the column, so hooks do not touch
				// viewReels through it.
				int[] reelIcons = GetStartReelIcons(reel, viewReels[reel].ToArray(), context);

				// NOTE: в этом классе формируется "сердцевина" ReelStartAnimationInfo
				reelStartAnimationInfos.Add(new ReelStartAnimationInfo(CreateStartReelInfo(reelStartAnimationInfos, reel, reelIcons, context, freeSpinModeId)));
			}
			return reelStartAnimationInfos;
		}

		/// <summary>
		/// Default is identity; override to change the icons a reel shows when it starts.
		/// </summary>
		protected virtual int[] GetStartReelIcons(int reel, int[] reelIcons, ReelsActionsContext context)
		{
			return reelIcons;
		}

		protected EngineReelsStartAnimationDto CreateReelsStartAnimationDto(IReadOnlyList<ReelStartAnimationInfo> reelStartAnimationInfos, ReelsActionsContext context)
		{
			// Bundles the reel infos with the engine, activator and anticipation config taken from
			// the same context.
			return new EngineReelsStartAnimationDto(reelStartAnimationInfos, context.ReelEngine, context.AnticipatorActivator, context.AnticipationConfig);
		}

		protected virtual ReelStartAnimationInfo.ReelInfo CreateStartReelInfo(IReadOnlyList<ReelStartAnimationInfo> reelStartAnimationInfos, int reel, int[] reelIcons, ReelsActionsContext context, int freeSpinModeId)
		{
			// The flag is passed to both the delay calculation and the reel info, so a reel that
			// does not start can affect later reels' delays.
			bool shouldStartReel = ShouldStartReel(reel);
			var speed = GetSpinSpeed(context.SpinConfig, freeSpinModeId);
			// Velocity is purely vertical: (0, speed).
			return new ReelStartAnimationInfo.ReelInfo(reel, new Vector2D(0, speed), context.SpinConfig.AccelerationDuration,
				ReelsStartAnimationDtoAnalyzer.GetDelayByReelNumber(reelStartAnimationInfos, reel, shouldStartReel, context.SpinConfig.SpinStartDelay),
				reelIcons, shouldStartReel);
		}

		protected virtual int GetSpinSpeed(ISpinConfig spinConfig, int freeSpinModeId)
		{
			// With a non-empty SpinSpeedById and freeSpinModeId 2, the speed is SpinSpeedById[2].
			// With -1, or a null or empty table, it falls back to SpinSpeed. A mode id other than
			// -1 must therefore be valid for the table.
			if (!spinConfig.SpinSpeedById.IsNullOrEmpty() && freeSpinModeId != -1)
			{
				return spinConfig.SpinSpeedById[freeSpinModeId];
			}
			return spinConfig.SpinSpeed;
		}

		/// <summary>
		/// Default starts every reel; override to hold some reels still.
		/// </summary>
		protected virtual bool ShouldStartReel(int reel)
		{
			return true;
		}

		protected virtual ReelsStopAnimationDto CalculateReelsStopAnimationDto(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
		{
			// The context is built fresh for the stop, so a change of slot state between start and
			// stop can pick a different config.
			ReelsActionsContext context = CreateStopReelsActionsContext(currentResponse, previousResponse);
			return new ReelsStopAnimationDto(new [] 
			{
				CreateReelsStopAnimationDto(BuildEngineReelStopAnimationInfos(currentResponse.ViewReels, context),context)
			});
		}

		/// <summary>
		/// Identical to the start context by default; it is kept separate so subclasses can
		/// override one without the other.
		/// </summary>
		protected virtual ReelsActionsContext CreateStopReelsActionsContext(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
		{
			var wasNotInterrupted = FreeSpinWasNotInterrupted(currentResponse, previousResponse);

			return new ReelsActionsContext(GetAnticipationConfig(), GameEnvironment.ReelEngine, GameEnvironment.AnticipatorActivator,
				GetRegularSpinConfig(GameEnvironment.SlotState, wasNotInterrupted, GameEnvironment.GameConfig),
				GetRegularSoundModel(GameEnvironment.SlotState, wasNotInterrupted, GameEnvironment.FreeSpinSoundModel, GameEnvironment.RegularSpinSoundModel));
		}

		protected virtual List<ReelStopAnimationInfo> BuildEngineReelStopAnimationInfos(List<List<int>> viewReels, ReelsActionsContext context)
		{
			// Unlike the start loop, this one counts reels by viewReels.Count rather than the
			// engine's ReelCount.
			var reelStopAnimationInfos = new List<ReelStopAnimationInfo>(viewReels.Count);
			// Passes the component's CurrentResponse rather than a method argument, with a fixed
			// last argument of 0.
			StopIconsReplacer.TryReplaceIcons(new IconReplaceContext(viewReels, CurrentResponse, EngineSwitcher, 0));

			for (int reel = 0; reel < viewReels.Count; reel++)
			{
				// The order of steps matters: each later step receives the results of the earlier
				// ones for the same reel.
				int[] reelIcons = ReplaceStopReelIcons(reel, viewReels[reel].ToArray(), context);

				var triggerIcon = CreateTriggerIcon(reelStopAnimationInfos, reel, reelIcons, context);
				var panimatioinInfo = CreateStopReelInfo(reelStopAnimationInfos, reel, reelIcons, triggerIcon, context);

				var highlightInfo = CreateStopReelHighlightInfo(reelStopAnimationInfos, panimatioinInfo, triggerIcon, context);
				var accelerationInfo = CreateStopReelAccelerationInfo(reelStopAnimationInfos, panimatioinInfo, triggerIcon, highlightInfo, context);
				var blinkInfo = CreateStopReelBlinkInfo(reelStopAnimationInfos, panimatioinInfo, triggerIcon, highlightInfo, accelerationInfo, context);

				// The entry is appended only after all parts are built, so it becomes visible to
				// the analyzer checks of later reels only.
				reelStopAnimationInfos.Add(new ReelStopAnimationInfo(triggerIcon, highlightInfo, accelerationInfo, panimatioinInfo, blinkInfo));
			}

			return reelStopAnimationInfos;
		}

		protected EngineReelsStopAnimationDto CreateReelsStopAnimationDto(IReadOnlyList<ReelStopAnimationInfo> animationInfos, ReelsActionsContext context)
		{
			return new EngineReelsStopAnimationDto(animationInfos, context.ReelEngine, context.AnticipatorActivator, context.AnticipationConfig);
		}

		protected ReelStopAnimationInfo.TriggerIconInfo CreateTriggerIcon(IReadOnlyList<ReelStopAnimationInfo> animationInfos,
			int reel, int[] reelIcons,
			ReelsActionsContext context)
		{
			ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo = null;
			// Key is the icon id and Value is its index in AnticipationIcons; both are -1 when
			// none applies.
			KeyValuePair<int, int> pair = GetAnticipationIcon(context.AnticipationConfig, reelIcons, reel);

			if (pair.Key > -1 && pair.Value > -1)
			{
				var currenatAnticipationReels = context.AnticipationConfig.AnticipationReels[pair.Value];
				// With anticipation reels {1, 2, 4} and reel 2, the index is 1 and the slice is
				// {4}: the reels still to come for this icon.
				var currentReelIndex = System.Array.FindIndex(currenatAnticipationReels, x => x == reel);

				triggerIconInfo = new ReelStopAnimationInfo.TriggerIconInfo(pair.Key, pair.Value, context.AnticipationConfig.MinIconsForWin[pair.Value], SliceArray(currenatAnticipationReels, currentReelIndex));
			}

			return triggerIconInfo;
		}

		private T[] SliceArray<T>(T[] sourceArray, int currentIndex)
		{
			// An index of -1 copies the whole array; the last index gives length 3 - 3 = 0, an
			// empty array.
			int fromIndex = currentIndex + 1;
			int length = sourceArray.Length - fromIndex;
			T[] destination = new T[sourceArray.Length - fromIndex];

			System.Array.Copy(sourceArray, fromIndex, destination, 0, length);

			return destination;
		}

		protected virtual T ConfigureSpinConfigDuringAutoSpin<T>(SlotStateProvider slotStateProvider, T freeSpinsObject, T regularObject)
		{
			// The slot state provider is not used by default; only the flag set through
			// SetRegularSpinConfigForAutoSpin decides.
			return _useRegularSpinConfigForAutoSpin ? regularObject : freeSpinsObject;
		}

		private T GetObjectBySlotState<T>(SlotStateProvider slotStateProvider, bool isFreeSpinsInterupted, T freeSpinsObject, T regularObject)
		{
			T regularSpinConfig;

			// Free spins are checked before autospins, so a state that reports both takes the
			// free-spin rule.
			if (slotStateProvider.IsFreespins)
			{
				regularSpinConfig = isFreeSpinsInterupted ? freeSpinsObject : regularObject;
			}
			else if (slotStateProvider.IsAutospins)
			{
				regularSpinConfig = ConfigureSpinConfigDuringAutoSpin(slotStateProvider, freeSpinsObject, regularObject);
			}
			else
			{
				regularSpinConfig = regularObject;
			}
			return regularSpinConfig;
		}

		protected virtual ReelStopAnimationInfo.ReelInfo CreateStopReelInfo(IReadOnlyList<ReelStopAnimationInfo> animationInfos,
			int reel, int[] reelIcons, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelsActionsContext context)
		{
			bool shouldStopReel = ShouldStopReel(reel);
			int delay = 0;
			// When the analyzer reports an accelerated earlier reel, the delay stays 0, so this
			// reel stops right after it.
			if (!ReelsStopAnimationDtoAnalyzer.IsAnyPreviousReelAccelerated(animationInfos, reel))
			{
				delay = ReelsStopAnimationDtoAnalyzer.GetDelayByReelNumber(animationInfos, reel, shouldStopReel, context.SpinConfig.SpinStopDelay);
			}
			// The anticipated flag depends only on the config's reel lists, not on this reel's
			// icons.
			return new ReelStopAnimationInfo.ReelInfo(reel, reelIcons, delay, IsReelAnticipatedInConfig(context.AnticipationConfig, reel),
				context.SoundModel.GetStopReelSound(reel), shouldStopReel);
		}

		/// <summary>
		/// Default stops every reel; a false flag also feeds the delay calculation.
		/// </summary>
		protected virtual bool ShouldStopReel(int reel)
		{
			return true;
		}

		/// <summary>
		/// Default is identity; it receives a per-reel copy made after StopIconsReplacer has run.
		/// </summary>
		protected virtual int[] ReplaceStopReelIcons(int reelIndex, int[] reelIcons, ReelsActionsContext context)
		{
			return reelIcons;
		}

		protected virtual ReelStopAnimationInfo.HighlightInfo CreateStopReelHighlightInfo(
			IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, 
			ReelStopAnimationInfo.ReelInfo reelInfo,
			ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo,
			ReelsActionsContext context)
		{
			ReelStopAnimationInfo.HighlightInfo highlightInfo = null;
			if (NeedCreateHighlightInfo(reelStopAnimations, reelInfo, triggerIconInfo, context))
			{
				// Finds the row of the first occurrence of the trigger icon on this reel's stopped
				// icons.
				var anticipationIcon = triggerIconInfo.IconIndex;
				var anticipationIconIndexOnReel = reelInfo.ReelIcons.IndexOf(x => x == anticipationIcon);

				highlightInfo = new ReelStopAnimationInfo.HighlightInfo(anticipationIcon, anticipationIconIndexOnReel);
			}
			return highlightInfo;
		}

		protected virtual ReelStopAnimationInfo.AccelerationInfo CreateStopReelAccelerationInfo(
			IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, 
			ReelStopAnimationInfo.ReelInfo reelInfo, 
			ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo,
			ReelStopAnimationInfo.HighlightInfo highlightInfo, 
			ReelsActionsContext context)
		{
			ReelStopAnimationInfo.AccelerationInfo accelerationInfo = null;
			if (NeedCreateAccelerationInfo(reelStopAnimations, triggerIconInfo, reelInfo, highlightInfo, context))
			{
				// Speed, durations and sound all come from the context, so the free-spin and
				// regular sound models can differ here.
				accelerationInfo = new ReelStopAnimationInfo.AccelerationInfo(new Vector2D(0, context.AnticipationConfig.AnticipatedSpinSpeed),
					context.AnticipationConfig.AcceleratedDuration, context.AnticipationConfig.ContinueDurationAnticipating,
					context.SoundModel.GetReelAccelerationSound());
			}
			return accelerationInfo;
		}

		protected virtual ReelStopAnimationInfo.BlinkIconInfo CreateStopReelBlinkInfo(
			IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo,
			ReelStopAnimationInfo.HighlightInfo highlightInfo, ReelStopAnimationInfo.AccelerationInfo accelerationInfo, ReelsActionsContext context)
		{
			ReelStopAnimationInfo.BlinkIconInfo blinkInfo = null;
			if (NeedCreateBlinkIconInfo(reelStopAnimations, reelInfo, triggerIconInfo, highlightInfo, accelerationInfo, context))
			{
				var blinkIcon = triggerIconInfo.IconIndex;

				// If the icon model returns null, no blink is created even though the conditions
				// passed.
				var icon = context.ReelEngine.IconModel.Icon(reelInfo.ReelNumber, blinkIcon, false);
				if (icon != null)
				{
					// The first child is cast with as, so a child that is not a ControlNode
					// arrives as null.
					blinkInfo = new ReelStopAnimationInfo.BlinkIconInfo(blinkIcon, icon.Children[0] as ControlNode, GetBlinkIconInfoSound(reelInfo.ReelNumber, blinkIcon, context));
				}
			}
			return blinkInfo;
		}

		/// <summary>
		/// Override point for a different blink sound per reel or icon.
		/// </summary>
		protected virtual SoundPlayerNode GetBlinkIconInfoSound(int reel, int iconIndex, ReelsActionsContext context)
		{
			return context.SoundModel.GetAnticipatorSound(reel, iconIndex);
		}

		protected virtual KeyValuePair<int, int> GetAnticipationIcon(IAnticipationConfig anticipationConfig, int[] reelIcons, int reel)
		{
			int icon = -1;
			int symbolIndex = -1;
			// Entries are tried in AnticipationIcons order and the first one found both on the
			// reel and allowed on it wins. With icons [7, 9] and reels [[0,1,2],[2,3,4]], reel 2
			// holding both gives (7, 0). AnticipationReels is read in parallel with
			// AnticipationIcons.
			for (int i = 0; i < anticipationConfig.AnticipationIcons.Length; i++)
			{
				if (reelIcons.Contains(anticipationConfig.AnticipationIcons[i]))
				{
					if (anticipationConfig.AnticipationReels[i].Contains(reel))
					{
						icon = anticipationConfig.AnticipationIcons[i];
						symbolIndex = i;
						break;
					}
				}
			}
			return new KeyValuePair<int, int>(icon, symbolIndex);
		}

		protected bool IsReelAnticipatedInConfig(IAnticipationConfig anticipationConfig, int reel)
		{
			bool contains = false;
			// True if the reel appears in any anticipation reel list among the first
			// AnticipationIcons.Length entries.
			for (int i = 0; i < anticipationConfig.AnticipationIcons.Length; i++)
			{
				if (anticipationConfig.AnticipationReels[i].Contains(reel))
				{
					contains = true;
					break;
				}
			}
			return contains;
		}
	}
}
