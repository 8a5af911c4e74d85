/*
 * Builds the timed action sequences for this game's spin starts, spin stops and win displays, on
 * top of the no-win-lines builder. Stop plans look for a reel whose top three rows are all wild.
 * When that reel is not the first, they put a wait at the head of the stop sequence. That wait is
 * released only when the feature scene's matching per-reel state finishes its enter action. Win
 * plans turn win lines into AnimationLinesData (an empty first item, then line and icon items) and
 * pair them with sounds chosen from the slot state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.AudioPlayers;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;
using Classes = ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Games.Game283
{
	public class DragonWaysActionPlanBuilder : NoWinLinesActionPlanBuilder
	{
		/// <summary>
		/// Scene object found by id "feature" once at construction and reused by every stop plan.
		/// Its state machine holds the per-reel states whose enter actions release the wait.
		/// </summary>
		readonly SceneObject _freespinsFeature;
		/// <summary>
		/// Win sound player taken when the regular win plan is built and played later by a deferred
		/// FuncAction, so the player of the sound model picked for the current spin mode is the one
		/// that sounds.
		/// </summary>
		AbstractPlayer _winSoundInstance;
		/// <summary>
		/// Wait created by the most recent stop plan that found a wild stack. EnterActionDone skips
		/// whichever instance this field holds when it fires.
		/// </summary>
		WaitAction _waitForFirebreathEndAction;

		public DragonWaysActionPlanBuilder(ReelEngine engine,
										   ILineModel lineModel,
										   IReelsLinesObject lineRenderer,
										   FastString animationName,
										   IReelAnimationActivator anticipatorActivator,
										   IReelAnimationActivator wildActivator,
										   IReelAnimationActivator featureActivator,
										   List<int> wildIcons,
										   List<int> scatterIcons,
										   IWildEnumerator wildEnumerator,
										   SlotStateProvider slotState,
										   SceneObject rootScene,
										   IReelSoundModel regularSpinSoundModel,
										   IReelSoundModel freeSpinSoundModel,
										   List<int> iconsToExcludeLinesRegular,
										   List<int> iconsToExcludeLinesFree,
										   List<int> iconsToExcludeLinesGift,
										   List<int> iconsToExcludeAnimRegular,
										   List<int> iconsToExcludeAnimFree,
										   List<int> iconsToExcludeAnimGift)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator, regularSpinSoundModel, freeSpinSoundModel, slotState, iconsToExcludeLinesRegular, iconsToExcludeLinesFree, iconsToExcludeLinesGift, iconsToExcludeAnimRegular, iconsToExcludeAnimFree, iconsToExcludeAnimGift)
		{
			_freespinsFeature = rootScene.FindById<SceneObject>("feature");
		}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(
			List<List<int>> viewReels,
			IAnticipationConfig config,
			ISpinConfig spinConfig,
			IReelSoundModel sounds)
		{
			var actions = new List<AbstractIntervalAction>
						  {
							  Spin.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds)
						  };
			// The start-spin sound is faded here only in manual regular spins; in free or auto
			// spins no fade step is added.
			if (!SlotState.IsFreespins && !SlotState.IsAutospins)
				actions.Add(Sounds.FadeStop(sounds.GetStartSpinSound()));
			// Runs after the list is built because it inserts the wait at index 0, ahead of the
			// stop actions.
			CheckAndAddFirebreathWait(actions, viewReels);

			return new SequenceAction(actions, true);
		}

		public override AbstractIntervalAction BuildStopRegularSpinPlan(
			List<List<int>> viewReels,
			ISpinConfig config,
			IReelSoundModel sounds)
		{
			// Unlike the anticipated stop, the regular stop fades the start-spin sound in every
			// spin mode.
			var actions = new List<AbstractIntervalAction>
						  {
							  Spin.RegularSpinStop(engine, config.SpinStopDelay, viewReels, sounds),
							  Sounds.FadeStop(sounds.GetStartSpinSound())
						  };
			CheckAndAddFirebreathWait(actions, viewReels);
			return new SequenceAction(actions, true);
		}

		void CheckAndAddFirebreathWait(IList<AbstractIntervalAction> actions, List<List<int>> viewReels)
		{
			// FindWildsStackReel gives -1 when no reel is fully wild, so the check below ends both
			// the no-stack case and the stack-on-reel-0 case without a wait.
			var reelIdx = FindWildsStackReel(viewReels);
			if (reelIdx < 1) return; // Wild stack doesn't introduce Firebreath state for reel 0

			_waitForFirebreathEndAction = new WaitAction();
			// The state id is built from the reel index, so a stack on reel 3 looks up "reel3".
			// When that state's enter action raises Done, EnterActionDone sets Skip on the wait. A
			// handler is added on every stop plan that reaches here.
			_freespinsFeature.StateMachine.FindStateById<AbstractState>($"reel{reelIdx}").EnterAction.Done += EnterActionDone;
			// At index 0 the sequence holds before the reels stop, until the per-reel state has
			// run its enter action.
			actions.Insert(0, _waitForFirebreathEndAction);
		}

		public override AbstractIntervalAction BuildScatterLineAnimation(
			List<Classes.Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IAnticipationConfig anticipatorConfig,
			IReelSoundModel sounds)
		{
			// With animate false this first pass only draws and blinks the lines of the win cells,
			// with no icon animations.
			AnimationLinesData linesAnimationData = CreateShortBlinkAnimationData(winLines, viewReels, false);
			AnimationLinesData iconsAnimationData = new AnimationLinesData();
			AnimationLinesDataItem item = new AnimationLinesDataItem();
			List<int> iconsIndexes = new List<int>();
			foreach (var l in winLines)
			{
				if (l.LineIndex == 0) //central line
				{
					item.LinesBatch.Add(new ColoringLine(GetBoundColor(l.LineIndex), lineModel.GetSymbolBoundLine(l.LineIndex).Line));
					iconsIndexes.AddRange(l.IconsIndexes);
				}
			}
			iconsAnimationData.Add(item);
			item = new AnimationLinesDataItem();
			foreach (var c in iconsIndexes)
			{
				item.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(c).Line));
				// Cell positions are row-major: with reelCount 5, position 7 gives reel 2, row 1,
				// and the icon id is read from viewReels[2][1].
				int reel = c % reelCount; int row = c / reelCount;
				int index = viewReels[reel][row];
				item.IconsBatch.Add(new IconIndex(reel, row, index, true));
			}
			iconsAnimationData.Add(item);

			// Two steps in order. First, stop the spin sound, start the win sound and blink all
			// win cells. Then animate the line-0 icons with blink duration 0 while StartLineSound
			// plays each icon item's sound for its animation length.
			var actions = new List<AbstractIntervalAction>
						  {
							  new ParallelAction(Sounds.Stop(sounds.GetStartSpinSound()), Sounds.Play(sounds.GetWinSound()), Line.StartLineAnimations(engine, lineRenderer, linesAnimationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator)),
							  new ParallelAction(Line.StartLineAnimations(engine, lineRenderer, iconsAnimationData, animationName, 0, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator), StartLineSound(engine, iconsAnimationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator))
						  };
			return new SequenceAction(actions);
		}

		/// <summary>
		/// Builds a sound track matching the icon animation items. For each item after the first it
		/// plays one icon sound, waits the longest animation length found in that item, then stops
		/// the sound.
		/// </summary>
		static AbstractIntervalAction StartLineSound(ReelEngine engine, AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels, IReelAnimationActivator wildActivator = null)
		{
			var actions = new List<AbstractIntervalAction>();
			actions.Add(Sounds.Stop(sounds.GetStartSpinSound()));
			if (animationData[0].LinesBatch.Count != 0)
			{
				var duration = Line.Blink(null, blinkDuration, blinkIterations).Duration;
				if (wildActivator != null && animationData[0].Wilds.Count > 0)
				{
					var icon = animationData[0].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
					if (icon != null)
						wildActivator.AnimationDuration(new ReelActivatorParameters(icon.Reel, icon.Line, icon.DrawableIndex, WildActivator.CycleAnimation));
				}
			}
			for (int i = 1; i < animationData.Count; ++i)
			{
				var max = 0f;
				int icon = -1;
				foreach (var iconIndex in animationData[i].IconsBatch)
				{
					if (iconIndex.IsAnimated)
					{
						// The animation length comes from the icon object for reel 0 and that icon
						// id, taken from its action named by the animation name. Icons without
						// that action leave the maximum unchanged.
						var iconObject = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);

						AbstractIntervalAction action;
						if (iconObject != null && iconObject.Actions.TryGetValue(animation, out action) && action.Duration > max)
						{
							max = action.Duration;
						}

						// In an item with wilds, the wild activator's cycle duration replaces the
						// running maximum rather than being compared with it. No sound icon is
						// picked there, so icon stays -1 for that item.
						if (animationData[i].Wilds.Count > 0)
						{
							if (wildActivator != null)
							{
								var w = -1;
								// Leaves w at the last wild id in the batch. That id goes to the
								// wild enumerator with the current cell's reel and row.
								foreach (var wild in animationData[i].IconsBatch.Where(entry => wildIcons.Any(wild => wild == entry.DrawableIndex)))
									w = wild.DrawableIndex;
								if (w != -1)
								{
									var newIconIndex = wildEnumerator.GetIconIndex(w, iconIndex.Reel, iconIndex.Line, viewReels);
									max = wildActivator.AnimationDuration(
										new ReelActivatorParameters(
											iconIndex.Reel,
											iconIndex.Line,
											newIconIndex,
											WildActivator.CycleAnimation));
								}
							}
						}

						else if (icon == -1)
						{
							// The first non-wild animated icon in the item chooses the sound;
							// later icons only affect the duration.
							var isWild = wildIcons.Any(wildIcon => wildIcon == iconIndex.DrawableIndex);
							if (!isWild)
							{
								icon = iconIndex.DrawableIndex;
							}
						}
					}
				}

				// A maximum of 0.0001 or less (for example, when no icon had the named animation)
				// falls back to the full blink length for blinkDuration and blinkIterations.
				max = max > 0.0001f ? max : Line.Blink(null, blinkDuration, blinkIterations).Duration;
				var sound = engine.IconModel.GetIconSound(icon);
				actions.Add(Sounds.Play(sound));
				actions.Add(Delay(max));
				actions.Add(Sounds.Stop(sound));
			}
			if (actions.Count > 0)
				return new SequenceAction(actions);
			return new EmptyAction();
		}

		/// <summary>
		/// Same two-step build as BuildScatterLineAnimation, kept as a separate copy for bonus
		/// wins; a change to one is not picked up by the other.
		/// </summary>
		public override AbstractIntervalAction BuildBonusLineAnimation(
			List<Classes.Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IAnticipationConfig anticipatorConfig,
			IReelSoundModel sounds)
		{
			AnimationLinesData linesAnimationData = CreateShortBlinkAnimationData(winLines, viewReels, false);
			AnimationLinesData iconsAnimationData = new AnimationLinesData();
			AnimationLinesDataItem item = new AnimationLinesDataItem();
			List<int> iconsIndexes = new List<int>();
			foreach (var l in winLines)
			{
				if (l.LineIndex == 0) //central line
				{
					item.LinesBatch.Add(new ColoringLine(GetBoundColor(l.LineIndex), lineModel.GetSymbolBoundLine(l.LineIndex).Line));
					iconsIndexes.AddRange(l.IconsIndexes);
				}
			}
			iconsAnimationData.Add(item);
			item = new AnimationLinesDataItem();
			foreach (var c in iconsIndexes)
			{
				item.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(c).Line));
				int reel = c % reelCount; int row = c / reelCount;
				int index = viewReels[reel][row];
				item.IconsBatch.Add(new IconIndex(reel, row, index, true));
			}
			iconsAnimationData.Add(item);

			var actions = new List<AbstractIntervalAction>
						  {
							  new ParallelAction(Sounds.Stop(sounds.GetStartSpinSound()), Sounds.Play(sounds.GetWinSound()), Line.StartLineAnimations(engine, lineRenderer, linesAnimationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator)),
							  new ParallelAction(Line.StartLineAnimations(engine, lineRenderer, iconsAnimationData, animationName, 0, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator), StartLineSound(engine, iconsAnimationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator))
						  };
			return new SequenceAction(actions);
		}

		/// <summary>
		/// Index of the first reel whose rows 0, 1 and 2 all hold wild ids, or -1. Every reel list
		/// needs at least three rows.
		/// </summary>
		int FindWildsStackReel(List<List<int>> viewReels)
		{
			return viewReels.FindIndex(r => WildIcons.Contains(r[0]) && WildIcons.Contains(r[1]) && WildIcons.Contains(r[2]));
		}

		void EnterActionDone()
		{
			// Releases the wait so the stop sequence can go on to the reel stop actions.
			_waitForFirebreathEndAction.Skip = true;
		}

		public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
		{
			// The previous win sound is stopped alongside the base start plan, except in free or
			// auto spins, where an EmptyAction takes its place.
			return new ParallelAction(SlotState.IsFreespins || SlotState.IsAutospins? new EmptyAction() : Sounds.Stop(sounds.GetWinSound()), base.BuildStartSpinPlan(config, sounds, anticipatorConfig));
		}

		/// <summary>
		/// Builds one item for a set of cell positions. It adds a colored bound line per cell that
		/// passes the line filter and, when animate is true, an animated icon per cell that passes
		/// the animation filter.
		/// </summary>
		AnimationLinesDataItem CreateFreespinIconAnimationItem(IEnumerable<int> iconsIndexes, Dictionary<int, IconInfo> iconInfo, bool animate)
		{
			AnimationLinesDataItem item = new AnimationLinesDataItem();
			foreach (int i in iconsIndexes)
			{
				// Each clause pairs a spin state with its exclusion list, and any passing clause
				// admits the icon. While IsFreespins holds, an icon is left out only if no
				// freespin clause passes. iconInfo must contain every position given.
				if ((SlotState.IsRegularFreespins && !IconsToExcludeLinesFree.Contains(iconInfo[i].IconId)) || (SlotState.IsFreespins && !IconsToExcludeLinesGift.Contains(iconInfo[i].IconId)) ||
				    (!SlotState.IsFreespins && !IconsToExcludeLinesRegular.Contains(iconInfo[i].IconId)))
				{
					Color col = GetBoundColor(iconInfo[i].IconId);
					item.LinesBatch.Add(new ColoringLine(col, lineModel.GetSymbolBoundLine(i).Line));
				}
				if (animate)
				{
					if ((SlotState.IsRegularFreespins && !IconsToExcludeAnimFree.Contains(iconInfo[i].IconId)) ||
					    (SlotState.IsFreespins && !IconsToExcludeAnimGift.Contains(iconInfo[i].IconId)) ||
					    (!SlotState.IsFreespins && !IconsToExcludeAnimRegular.Contains(iconInfo[i].IconId)))
					{
						item.IconsBatch.Add(new IconIndex(iconInfo[i].ReelId, iconInfo[i].RowId, iconInfo[i].IconId, true));
					}
				}
			}
			return item;
		}

		public override AbstractIntervalAction BuildRegularLineAnimation(
			List<Classes.Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IReelSoundModel sounds)
		{
			// The passed sound model is replaced by the one for the current mode: free-spin sounds
			// in free or auto spins, regular sounds otherwise.
			sounds = (SlotState.IsFreespins || SlotState.IsAutospins) ? FreeSpinSoundModel : RegularSpinSoundModel;

			// With no win lines, only the no-win delay runs.
			if (winLines.Count <= 0) return Delay(config.NoWinDelay);

			var linesAnimationData = new AnimationLinesData();
			var iconInfo = CreateIconInfo(winLines, viewReels);

			// Empty item first, then one item per win line, so item i+1 belongs to winLines[i].
			linesAnimationData.Add(new AnimationLinesDataItem());
			var allLinesItem = CreateAllLinesAnimationItem(iconInfo);

			foreach (var line in winLines)
			{
				linesAnimationData.Add(CreateSingleLineAnimationItem(line, iconInfo));
			}

			// Only the player is taken here; the FuncAction below plays it when the sequence
			// reaches that step.
			_winSoundInstance = sounds.GetWinSound().Player;

			var blinkAnimation = Line.Blink(lineRenderer, config.BlinkDuration, config.BlinkIterations);
			// Order: stop the start-spin sound, play the win sound, and show all win lines while
			// blinking. Then the repeating per-line cycle, the line sounds and a delay of
			// BlinkDuration times BlinkIterations run in parallel. The same blink action object is
			// used in both blinking steps.
			var actions = new List<AbstractIntervalAction>
						  {
							  Sounds.Stop(sounds.GetStartSpinSound()),
							  new FuncAction(() => _winSoundInstance.Play(), true),
							  new ParallelAction(
								  Line.AddLinesToDraw(lineRenderer, allLinesItem.LinesBatch),
								  blinkAnimation),
							  new ParallelAction(
								  new RepeatAction(
									  new SequenceAction(
										  Line.StartLineAnimations(
											  engine,
											  lineRenderer,
											  linesAnimationData,
											  animationName,
											  config.BlinkDuration,
											  config.BlinkIterations,
											  WildIcons,
											  WildEnumerator,
											  viewReels,
											  wildActivator),
										  new ParallelAction(
											  Line.AddLinesToDraw(lineRenderer, allLinesItem.LinesBatch),
											  blinkAnimation))), // play each successive animation, with blinking line
								  new SequenceAction(
									  GetStartLineSoundAction(linesAnimationData, config, sounds)),
								  Delay(config.BlinkDuration * config.BlinkIterations))
						  };

			return new SequenceAction(actions);
		}

		/// <summary>
		/// Draws a line for each win cell position, filtered by the regular exclusion list whatever
		/// the spin mode. Each line is colored by the icon id at that cell.
		/// </summary>
		protected override AnimationLinesDataItem CreateAllLinesAnimationItem(IReadOnlyDictionary<int, IconInfo> iconInfo)
		{
			var allLines = new AnimationLinesDataItem();

			foreach (int iconId in iconInfo.Keys)
			{
				if (!IconsToExcludeLinesRegular.Contains(iconInfo[iconId].IconId))
				{
					ColoringLine l = lineModel.GetSymbolBoundLine(iconId);
					allLines.LinesBatch.Add(new ColoringLine(GetBoundColor(iconInfo[iconId].IconId), l.Line));
				}
			}
			return allLines;
		}

		/// <summary>
		/// Takes the distinct cell positions of all win lines, so a cell on several lines appears
		/// once. They go into one item after an empty first item, built by the two-argument item
		/// builder.
		/// </summary>
		protected override AnimationLinesData CreateShortBlinkAnimationData(List<Classes.Line> winLines, List<List<int>> viewReels)
		{
			var linesAnimationData = new AnimationLinesData();
			var iconInfo = this.CreateIconInfo(winLines, viewReels);
			var lineItems = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();

			linesAnimationData.Add(new AnimationLinesDataItem());
			linesAnimationData.Add(CreateFreespinIconAnimationItem(lineItems, iconInfo));

			return linesAnimationData;
		}

		/// <summary>
		/// Same layout as the override, with the animate flag passed through; the scatter and bonus
		/// plans pass false.
		/// </summary>
		AnimationLinesData CreateShortBlinkAnimationData(List<Classes.Line> winLines, List<List<int>> viewReels, bool animate)
		{
			var linesAnimationData = new AnimationLinesData();
			var iconInfo = this.CreateIconInfo(winLines, viewReels);
			var lineItems = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();

			linesAnimationData.Add(new AnimationLinesDataItem());
			linesAnimationData.Add(CreateFreespinIconAnimationItem(lineItems, iconInfo, animate));

			return linesAnimationData;
		}
	}
}
