/*
 * Builds the timed action sequences for this slot game's spin start, spin stop and win-line
 * display, which combine reel animations, line drawing and sounds. The spin plans read
 * SlotStateProvider flags: autospins outside free spins swap in the regular spin config, and the
 * free-spin flag is passed to the anticipated stop. Win-line display first checks the visible
 * reels for the scatter condition. If it holds, a local per-line animation is used, the combined
 * win sound is skipped and the free-spins line animation is replaced by an empty action. Otherwise
 * the shared line animation and full sound sequence are used.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ActionPlanBuilder = BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlanBuilder;
using AL = ReelsEngine.BaseGame.ActionPlans.Line;
using AS = ReelsEngine.BaseGame.ActionPlans.Sounds;

namespace BRITEVEX.Machines.Slots.Games.Game277 {
	using Spn = QueenDesertActionPlans.Spin;

	public class QueenDesertActionPlanBuilder : ActionPlanBuilder {
		/// <summary>
		/// Icon value that IsScatterMinigameWon looks for in each visible reel.
		/// </summary>
		private const int ScatterIndex = 1;
		/// <summary>
		/// Counted in reels that contain the icon, not in icons; a reel showing it twice counts
		/// once.
		/// </summary>
		private const int MinScattersToStart = 3;

		private readonly SlotStateProvider _slotState;
		private readonly IGameConfig _gameConfig;

		public QueenDesertActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator,
			IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator,
			SlotStateProvider slotState, IGameConfig gameConfig)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator) {
			_slotState  = slotState;
			_gameConfig = gameConfig;
		}

		public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig) {
			// Replaces the caller's config, so every autospin in the base game runs with the
			// regular spin settings.
			if (_slotState.IsAutospins && !_slotState.IsFreespins)
				config = _gameConfig.RegularSpinConfig;

			// Anticipator animations stop and old lines clear before the looping start-spin sound
			// begins and the reels start.
			return new SequenceAction(
				BuildStopAnticipatorAnimations(anticipatorConfig),
				AL.ClearLines(lineRenderer),
				AS.PlayLooping(sounds.GetStartSpinSound()),
				Spn.SpinStart(engine, config)
			);
		}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds) {
			// The reels stop first, and only then does the looping start-spin sound fade out.
			List<AbstractIntervalAction> actionsList = new List<AbstractIntervalAction>() {
				Spn.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds, _gameConfig, _slotState.IsFreespins),
				AS.FadeStop(sounds.GetStartSpinSound())
			};
			return new SequenceAction(actionsList, true);
		}

		public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
			// Computed once, this flag chooses the animation path and whether the combined win
			// sound plays.
			bool hasScatters = IsScatterMinigameWon(viewReels);
			AnimationLinesData lines = new AnimationLinesData();
			AnimationLinesDataItem item = new AnimationLinesDataItem();

			// process only winning and show lines ignoring zero line everytime
			
			// add normal lines into new data instance
			foreach (var line in winLines.Where(line => line.LineIndex != 0)) {
				// Win lines carry 1-based indices with 0 excluded, while the line model is
				// 0-based: LineIndex 3 reads GetLine(2); this first item holds every winning line
				// together.
				item.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}
			lines.Add(item);
			
			// add excluded lines one by one
			foreach (var line in winLines.Where(p => p.LineIndex != 0)) {
				// One item per winning line follows the combined one, so lines[0] is the whole
				// batch and lines[1..n] are single lines in winLines order.
				item = MakeExcludedLineDataItem(line, viewReels);
				lines.Add(item);
			}

			// show animations
			var actionsList = new List<AbstractIntervalAction> {
				new ParallelAction(
					new RepeatAction(
						hasScatters ? StartLineAnimations(engine, lineRenderer, lines, animationName, config.BlinkDuration, config.BlinkIterations,
									WildIcons, WildEnumerator, viewReels, wildActivator) : 
									AL.StartLineAnimations(engine, lineRenderer, lines, animationName, config.BlinkDuration, config.BlinkIterations,
									WildIcons, WildEnumerator, viewReels, wildActivator)
					),
					GetStartLineSoundAction(lines, config, sounds, hasScatters)
				)
			};
			return new SequenceAction(actionsList);
		}

		private AbstractIntervalAction StartLineAnimations(ReelEngine engine, IReelsLinesObject renderer, AnimationLinesData animationData,
			FastString animation, float blinkDuration, int blinkIterations,
			List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels,
			IReelAnimationActivator wildActivator = null) {
			float animationDuration = 0;
			var blinkAction = AL.Blink(renderer, blinkDuration, blinkIterations);
			var actionsBag = new List<AbstractIntervalAction>();
			// Starts at 1 because each step compares an item with the one before it; with no
			// winning lines only the combined item exists, the loop never runs and an EmptyAction
			// is returned.
			for (var i = 1; i < animationData.Count; i++) {
				animationDuration = 0;
				var currentParentIcons = new HashSet<IconIndex>(animationData[i - 1].IconsBatch);
				var currentNestedIcons = new HashSet<IconIndex>(animationData[i].IconsBatch);
				// remove all duplicate icons, otherwise there may occur random animations overhead
				currentParentIcons.ExceptWith(currentNestedIcons);
				currentNestedIcons.ExceptWith(currentParentIcons);
				foreach (var icon in currentParentIcons) {
					var index = icon.DrawableIndex;
					if (wildIcons.Contains(index)) {
						// get current wild icon local index and position in reel
						var reel = icon.Reel;
						var line = icon.Line;
						var wildIndex = wildEnumerator.GetIconIndex(icon.DrawableIndex, reel, line, viewReels);
						var wildPosition = wildEnumerator.GetIconPosition(icon.DrawableIndex, reel, line, viewReels);
						// Reel, position and level are copied into per-iteration locals, so each
						// deferred Stop uses this icon's values when the sequence runs.
						actionsBag.Add(new FuncAction(() =>
							wildActivator.Stop(new ReelActivatorParameters(
								reel: reel, position: wildPosition,
									level: wildIndex, animation: WildActivator.CycleAnimation
								)
							))
						);
					}
				}

				foreach (var icon in currentNestedIcons) {
					var index = icon.DrawableIndex;
					if (wildIcons.Contains(index)) {
						// get current wild icon local index and position in reel
						var reel = icon.Reel;
						var line = icon.Line;
						var wildIndex = wildEnumerator.GetIconIndex(icon.DrawableIndex, reel, line, viewReels);
						var wildPosition = wildEnumerator.GetIconPosition(icon.DrawableIndex, reel, line, viewReels);
						actionsBag.Add(new FuncAction(() =>
							wildActivator.Start(new ReelActivatorParameters(
								reel: reel, position: wildPosition,
									level: wildIndex, animation: WildActivator.CycleAnimation
								)
							))
						);
					}
				}

				// add animations
				foreach (var icon in animationData[i].IconsBatch) {
					// animationDuration takes the longest "animationName" action found on animated
					// icons, but any wild-activator duration below overwrites it, so the last
					// assignment in the loop wins.
					if (icon.IsAnimated) {
						var showedIcon = engine.IconModel.Icon(0, icon.DrawableIndex);
						AbstractIntervalAction internalAction;
						if (showedIcon != null && showedIcon.Actions.TryGetValue(animation, out internalAction)) {
							if (internalAction.Duration > animationDuration)
								animationDuration = internalAction.Duration;
						}

						// If the item contains wilds, the duration comes from the activator for
						// the first wild icon in the batch.
						if (animationData[i].Wilds.Count > 0 && wildActivator != null) {
							var currentWild = animationData[i].IconsBatch
								.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
							if (currentWild != null)
								animationDuration = wildActivator.AnimationDuration(new
									ReelActivatorParameters(
										reel: icon.Reel, position: currentWild.Line, level: currentWild.DrawableIndex,
										animation: WildActivator.CycleAnimation
									)
								);
						}
						// Icons are started on the "repeated" animation, not on animationName,
						// which is used only to look up durations.
						actionsBag.Add(AL.StartAnimationOnIcon(engine, icon.Reel, icon.Line, FastString.Make("repeated")));
					} else if (wildActivator != null) {
						animationDuration = wildActivator.AnimationDuration(new
							ReelActivatorParameters(
								reel: icon.Reel, position: icon.Line, level: icon.DrawableIndex, 
								animation: WildActivator.CycleAnimation
							)
						);
					}
				}

				// add line and blink
				actionsBag.Add(AL.AddLinesToDraw(renderer, animationData[i].LinesBatch));
				// When a duration was found, the blink is wrapped in a TimedAction with it;
				// otherwise the plain blink's own length is used.
				actionsBag.Add(animationDuration > 0 ? new TimedAction(blinkAction, animationDuration) : blinkAction);

				// stop animations
				foreach (var icon in animationData[i].IconsBatch) {
					// Every icon of the item, animated or not, is stopped and the lines cleared,
					// so the next item starts from a blank state.
					actionsBag.Add(AL.StopAnimationOnIcon(engine, icon.Reel, icon.Line, FastString.Make("repeated")));
				}
				actionsBag.Add(AL.ClearLines(renderer));
			}

			return actionsBag.Count > 0 ? (AbstractIntervalAction)new SequenceAction(actionsBag) : new EmptyAction();
		}

		private AbstractIntervalAction GetStartLineSoundAction(AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds, bool scatterMinigameWon) {
			// pauseSpinSound stays false here, so the start-spin sound is stopped rather than
			// paused before the win sound.
			return StartLineSound(engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, scatterMinigameWon);
		}

		private static AbstractIntervalAction StartLineSound(ReelEngine engine, AnimationLinesData animationData, FastString animation,
			float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons, bool scatterMinigameWon, bool pauseSpinSound = false) {
			var soundActionsBag = new List<AbstractIntervalAction>();

			// The combined win sound plays only when the first item has lines and the scatter
			// condition failed; per-line sounds are added in every case.
			if (animationData[0].LinesBatch.Count != 0 && !scatterMinigameWon)
				soundActionsBag.AddRange(GetWinningLinesSoundAction(blinkDuration, blinkIterations, sounds, pauseSpinSound));

			soundActionsBag.AddRange(RegularWildActionPlans.Sounds.GetSingleLinesSoundActionList(engine, animationData, animation, blinkDuration, blinkIterations,
				wildIcons));

			return soundActionsBag.Count > 0 ? (AbstractIntervalAction)new SequenceAction(soundActionsBag) : new EmptyAction();
		}

		private static IEnumerable<AbstractIntervalAction> GetWinningLinesSoundAction(float blinkDuration, int blinkIterations, IReelSoundModel sounds, bool pauseSpinSound = false) {
			var actionList         = new List<AbstractIntervalAction>();
			// Blink is built with a null renderer only to read its total length, so the win sound
			// runs exactly as long as the blink.
			var blinkDurationTotal = AL.Blink(null, blinkDuration, blinkIterations).Duration;

			// Start-spin sound ends, win sound plays for the blink length, then stops.
			actionList.Add(pauseSpinSound ? AS.Pause(sounds.GetStartSpinSound()) : AS.Stop(sounds.GetStartSpinSound()));
			actionList.Add(AS.Play(sounds.GetWinSound()));
			actionList.Add(ActionPlans.Delay(blinkDurationTotal));
			actionList.Add(AS.Stop(sounds.GetWinSound()));
			return actionList;
		}

		private bool IsScatterMinigameWon(IEnumerable<List<int>> viewReels) {
			// For example, reels [1,2,3], [4,1,5], [6,7,8], [1,9,1] give 3 matching reels, so this
			// returns true.
			return viewReels.Count(r => r.Contains(ScatterIndex)) >= MinScattersToStart;
		}

		public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
			// When the scatter condition holds, no line animation is shown during free spins.
			if(!IsScatterMinigameWon(viewReels))
				return base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
			return new EmptyAction();
		}

		public override AbstractIntervalAction CheckAnticipationsBehavior(List<List<int>> viewReels, IAnticipationConfig anticipationConfig,
			ISpinConfig spinConfig, IReelSoundModel sounds) {
			// Without anticipation the base regular stop plan is used; otherwise the game's
			// anticipated stop.
			if (!spinConfig.UseAnticipation)
				return BuildStopRegularSpinPlan(viewReels, spinConfig, sounds);

			return BuildStopAnticipatedSpinPlan(viewReels, anticipationConfig, spinConfig, sounds);
		}
	}
}
