/*
 * Builds timed action plans that present slot wins for regular, scatter and bonus results. Each
 * Build method first collects the win into an AnimationLinesData list. Item 0 holds every payline
 * together with the expanded wilds, and later items hold single paylines or scatter and bonus
 * highlights. Wild activator start actions run first, then the line animations
 * (StartLineAnimations) and the sounds (StartLineSound) run in parallel, then the wild stop
 * actions run. Both Start methods handle item 0 and items 1 onward in the same way, so each sound
 * covers the same span as its visuals. The Build methods can overwrite viewReels in place, and
 * every later step reads that changed grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.WinAnimations;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	internal class OldExpandingWildActionPlanBuilder : BaseActionPlanBuilder
	{
		/// <summary>
		/// Passes every argument to the base unchanged; lineModel, wildActivator, engine and
		/// reelCount used below are inherited rather than declared here.
		/// </summary>
		public OldExpandingWildActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName,
			IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator,
			List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{ }

		public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			var animationData = new AnimationLinesData();
			var linesDataBatch = new AnimationLinesDataItem();
			foreach (var line in winLines)
			{
				// A LineIndex of 0 marks a win with no payline, such as a scatter win; other
				// indexes are 1-based, hence the -1 when fetching the line.
				if (line.LineIndex != 0)
				{
					linesDataBatch.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
				}
			}
			animationData.Add(linesDataBatch);
			List<AbstractIntervalAction> startActions = new List<AbstractIntervalAction>();
			List<AbstractIntervalAction> endActions = new List<AbstractIntervalAction>();
			List<int> wilds = new List<int>();

			for (int i = 0; i < viewReels.Count; i++)
			{
				List<int> reel = viewReels[i];

				foreach (var wild in WildIcons)
				{
					int wildIndex = reel.IndexOf(wild);
					// ContainsReel does not change inside the loop, so it only gates the loop:
					// wilds on a reel that no winning icon touches are left unanimated.
					while (wildIndex != -1 && ContainsReel(winLines, i))
					{
						int wildIconIndex = WildEnumerator.GetIconIndex(wild, i, wildIndex, viewReels);
						int wildIconPosition = WildEnumerator.GetIconPosition(wild, i, wildIndex, viewReels);

						// When a wild is as tall as the reel, every cell of this reel in viewReels
						// is overwritten with the wild id, so the payline pass below finds the
						// wild at any row.
						if (WildEnumerator.WildSize == reel.Count)
						{
							for (int j = 0; j < reel.Count; ++j)
							{
								reel[j] = wild;
							}
						}
						// Records the reel index once per wild found, so a reel with two separate
						// wilds appears twice.
						wilds.Add(i);
						var activatorParameters = new ReelActivatorParameters(i, wildIconPosition, wildIconIndex, wildIndex);

						// activatorParameters is declared inside the loop, so each closure
						// captures its own reel and position values.
						startActions.Add(new FuncAction(() => wildActivator.Start(activatorParameters), true));
						// The start actions run in parallel, so this delay makes the start phase
						// last as long as the longest wild animation.
						startActions.Add(ActionPlans.Delay(wildActivator.AnimationDuration(activatorParameters)));
						endActions.Add(new FuncAction(() => wildActivator.Stop(activatorParameters), true));

						linesDataBatch.IconsBatch.Add(new IconIndex(i, wildIconPosition, wildIconIndex, true));

						// Resumes the search after the wild's span. Example: WildSize 3 at
						// position 0 on a 4-row reel gives wildEnd 3, so the search continues from
						// row 3; on a 3-row reel wildEnd 3 is not below 3, so the loop stops.
						int wildEnd = wildIconPosition + WildEnumerator.WildSize;
						wildIndex = wildEnd < reel.Count ? reel.IndexOf(wild, wildEnd) : -1;
					}
				}
			}

			// Second pass adds one item per payline, placed after item 0, which holds all lines
			// together.
			foreach (var line in winLines)
			{
				var linesToDraw = new List<Line>();
				if (line.LineIndex != 0)
				{
					foreach (var wild in WildIcons)
					{
						foreach (int i in line.IconsIndexes)
						{
							// Icon indexes are row-major across the grid. Example: with reelCount
							// 5, index 12 gives reel 12 % 5 = 2 and row 12 / 5 = 2.
							int reel = i % reelCount;
							int row = i / reelCount;
							// The linesToDraw check stops a line that crosses several wild cells,
							// or several wild ids, from getting more than one item.
							if (viewReels[reel][row] == wild && !linesToDraw.Contains(line))
							{
								linesDataBatch = MakeExcludedLineDataItem(line, viewReels, wild);
								animationData.Add(linesDataBatch);
								linesToDraw.Add(line);
							}
						}
					}
					// A line with no wild on it gets its item built with -1 as the wild id.
					if (!linesToDraw.Contains(line))
					{
						linesDataBatch = MakeExcludedLineDataItem(line, viewReels, -1);
						animationData.Add(linesDataBatch);
					}
				}
			}
			// Every item gets the same list of wild reels, so the single-line steps see
			// Wilds.Count > 0 on all items whenever any wild was found.
			for(int i=0;i<animationData.Count; i++)
			{
				animationData[i].Wilds.AddRange(wilds);
			}
			// The line animations are wrapped in a RepeatAction and run in parallel with the
			// sound; the wild stop actions follow in the last group.
			return new SequenceAction(
				new ParallelAction(startActions),
				new ParallelAction(
					new RepeatAction(
						StartLineAnimations(lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels)
					),
					StartLineSound(animationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels)
				),
				new ParallelAction(endActions)
			);
		}

		public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
		{
			var animationData = new AnimationLinesData();
			var linesDataBatch = new AnimationLinesDataItem();
			foreach (var line in winLines)
			{
				if (line.LineIndex != 0)
				{
					linesDataBatch.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
				}
			}
			// True when no win in the list has a payline, that is, when the result holds only
			// lines with index 0.
			bool anticipator = linesDataBatch.LinesBatch.Count == 0;
			animationData.Add(linesDataBatch);

			List<int> scatters = null;
			// Picks the first payline-free win whose first icon is a scatter id; its icon indexes
			// become the cells to highlight.
			Line scatterBoundLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes[0] % reelCount][p.IconsIndexes[0] / reelCount]));
			if (scatterBoundLine != null && scatterBoundLine.IconsIndexes != null)
			{
				scatters = scatterBoundLine.IconsIndexes;
			}

			List<AbstractIntervalAction> startActions = new List<AbstractIntervalAction>();
			List<AbstractIntervalAction> endActions = new List<AbstractIntervalAction>();
			for (int i = 0; i < viewReels.Count; i++)
			{
				List<int> reel = viewReels[i];

				foreach (var wild in WildIcons)
				{
					int wildIndex = reel.IndexOf(wild);
					while (wildIndex != -1 && ContainsReel(winLines, i))
					{
						int wildIconIndex = WildEnumerator.GetIconIndex(wild, i, wildIndex, viewReels);
						int wildIconPosition = WildEnumerator.GetIconPosition(wild, i, wildIndex, viewReels);

						if (WildEnumerator.WildSize == reel.Count)
						{
							for (int j = 0; j < reel.Count; ++j)
							{
								reel[j] = wild;
							}
						}

						// Unlike the regular builder, the wild reels are recorded only on item 0,
						// so the scatter item below has an empty Wilds list.
						animationData[0].Wilds.Add(i);
						var activatorParameters = new ReelActivatorParameters(i, wildIconPosition, wildIconIndex, wildIndex);

						startActions.Add(new FuncAction(() => wildActivator.Start(activatorParameters), true));
						startActions.Add(ActionPlans.Delay(wildActivator.AnimationDuration(activatorParameters)));
						endActions.Add(new FuncAction(() => wildActivator.Stop(activatorParameters), true));

						linesDataBatch.IconsBatch.Add(new IconIndex(i, wildIconPosition, wildIconIndex, true));

						int wildEnd = wildIconPosition + WildEnumerator.WildSize;
						wildIndex = wildEnd < reel.Count ? reel.IndexOf(wild, wildEnd) : -1;
					}
				}
			}

			// A new item holds the scatter highlight: one yellow coloring line around each scatter
			// cell, plus that cell's icon, marked as animated.
			linesDataBatch = new AnimationLinesDataItem();
			if (scatters != null)
			{
				foreach (int icon in scatters)
				{
					linesDataBatch.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(icon).Line));

					int reelIndex = icon % reelCount;
					int rowIndex = icon / reelCount;
					int iconIndex = viewReels[reelIndex][rowIndex];
					linesDataBatch.IconsBatch.Add(new IconIndex(reelIndex, rowIndex, iconIndex, true));
				}
			}
			animationData.Add(linesDataBatch);

			List<AbstractIntervalAction> sequence = new List<AbstractIntervalAction>();
			sequence.Add(new ParallelAction(startActions));
			// When only scatters won, the start-spin sound is stopped before the line animations
			// begin.
			if (anticipator)
			{
				sequence.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
			}
			sequence.Add(new ParallelAction(
				StartLineAnimations(lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels),
				StartLineSound(animationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels)
			));
			sequence.Add(new ParallelAction(endActions));
			// Runs after the wilds stop, so anticipator animations are cleared last.
			sequence.Add(BuildStopAnticipatorAnimations(anticipatorConfig));
			return new SequenceAction(sequence);
		}

		/// <summary>
		/// Follows the same wild and payline steps as the scatter builder, but builds its highlight
		/// item from every icon of every win line.
		/// </summary>
		public override AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
		{
			var animationData = new AnimationLinesData();
			var linesDataBatch = new AnimationLinesDataItem();
			List<int> bonuses = new List<int>();
			foreach (var line in winLines)
			{
				if (line.LineIndex != 0)
				{
					linesDataBatch.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
				}
				// Gathers icon indexes from all win lines, paylines included, so a cell on two
				// lines is listed twice.
				bonuses.AddRange(line.IconsIndexes);
			}
			animationData.Add(linesDataBatch);

			List<AbstractIntervalAction> startActions = new List<AbstractIntervalAction>();
			List<AbstractIntervalAction> endActions = new List<AbstractIntervalAction>();
			for (int i = 0; i < viewReels.Count; i++)
			{
				List<int> reel = viewReels[i];

				foreach (var wild in WildIcons)
				{
					int wildIndex = reel.IndexOf(wild);
					while (wildIndex != -1 && ContainsReel(winLines, i))
					{
						int wildIconIndex = WildEnumerator.GetIconIndex(wild, i, wildIndex, viewReels);
						int wildIconPosition = WildEnumerator.GetIconPosition(wild, i, wildIndex, viewReels);

						if (WildEnumerator.WildSize == reel.Count)
						{
							for (int j = 0; j < reel.Count; ++j)
							{
								reel[j] = wild;
							}
						}

						animationData[0].Wilds.Add(i);
						var activatorParameters = new ReelActivatorParameters(i, wildIconPosition, wildIconIndex, wildIndex);

						startActions.Add(new FuncAction(() => wildActivator.Start(activatorParameters), true));
						startActions.Add(ActionPlans.Delay(wildActivator.AnimationDuration(activatorParameters)));
						endActions.Add(new FuncAction(() => wildActivator.Stop(activatorParameters), true));

						linesDataBatch.IconsBatch.Add(new IconIndex(i, wildIconPosition, wildIconIndex, true));

						int wildEnd = wildIconPosition + WildEnumerator.WildSize;
						wildIndex = wildEnd < reel.Count ? reel.IndexOf(wild, wildEnd) : -1;
					}
				}
			}

			linesDataBatch = new AnimationLinesDataItem();
			foreach (int bonus in bonuses)
			{
				int reel = bonus % reelCount;
				int row = bonus / reelCount;
				int another = viewReels[reel][row];
				// Only cells that hold icon id 0 in the possibly changed viewReels get a yellow
				// line and an animated icon entry.
				if(another == 0)
				{
					linesDataBatch.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(bonus).Line));
					linesDataBatch.IconsBatch.Add(new IconIndex(reel, row, another, true));
				}
			}
			animationData.Add(linesDataBatch);

			return new SequenceAction(
				new ParallelAction(startActions),
				new ParallelAction(
					StartLineAnimations(lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels),
					StartLineSound(animationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels)
				),
				new ParallelAction(endActions));
		}

		/// <summary>
		/// Returns true as soon as any icon index of any win line falls on the given reel column;
		/// returns false for an empty list.
		/// </summary>
		protected bool ContainsReel(List<Line> winLines, int reel)
		{
			foreach (var line in winLines)
			{
				foreach (int index in line.IconsIndexes)
				{
					int iconReel = index % reelCount;
					if (iconReel == reel)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Handles item 0: it draws all its paylines at once and starts the cycle animation on
		/// every wild icon of the wild reels. It then adds the blink, stretched to the wild cycle
		/// length when there is one.
		/// </summary>
		public virtual void ProcessWinningLinesAnimations(List<AbstractIntervalAction> actions,
			AbstractIntervalAction blinkAction,
			IReelsLinesObject renderer,
			AnimationLinesDataItem animationDataItem,
			FastString animation,
			float blinkDuration,
			int blinkIterations,
			List<int> wildIcons,
			IWildEnumerator wildEnumerator,
			List<List<int>> viewReels)
		{
			var pause = 0f;

			actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationDataItem.LinesBatch));
			if (wildActivator != null && animationDataItem.Wilds.Count > 0)
			{
				// The first icon in the batch whose drawable id is a wild sets the pause. If no
				// icon matches, pause stays 0 and the plain blink is used.
				IconIndex icon = animationDataItem.IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
				if(icon != null)
				{
					pause = wildActivator.AnimationDuration(new ReelActivatorParameters(icon.Reel, icon.Line, icon.DrawableIndex, WildActivator.CycleAnimation));
				}
				
				actions.Add(new FuncAction(() =>
				{
					List<IconIndex> wilds;
					foreach (int wld in animationDataItem.Wilds)
					{
						// Copies the loop value so the FindAll predicate reads this iteration's
						// reel.
						int wldi = wld;
						wilds = animationDataItem.IconsBatch.FindAll(p => p.Reel == wldi);
						foreach (IconIndex i in wilds)
						{
							wildActivator.Start(new ReelActivatorParameters(i.Reel, i.Line, i.DrawableIndex, WildActivator.CycleAnimation));
						}
					}

				}, true));
			}
			// A positive pause wraps the blink in a TimedAction of that length; otherwise the
			// blink keeps its own duration.
			actions.Add(pause > 0.0f ? new TimedAction(blinkAction, pause) : blinkAction);
		}

		/// <summary>
		/// Handles items 1 onward in order. For each item it starts the "repeated" animation on its
		/// animated icons, draws its lines and blinks, then stops those icon animations and clears
		/// the lines before the next item.
		/// </summary>
		public virtual void ProcessSingleLineAnimations(List<AbstractIntervalAction> actions,
			AbstractIntervalAction blinkAction,
			IReelsLinesObject renderer,
			AnimationLinesData animationData,
			FastString animation,
			float blinkDuration,
			int blinkIterations,
			List<int> wildIcons,
			IWildEnumerator wildEnumerator,
			List<List<int>> viewReels)
		{
			for (int i = 1; i < animationData.Count; ++i)
			{
				float pause = 0.0f;

				var prevData = new HashSet<IconIndex>(animationData[i - 1].IconsBatch);
				var curData = new HashSet<IconIndex>(animationData[i].IconsBatch);
				prevData.ExceptWith(curData);
				curData.ExceptWith(prevData);

				// pause ends as the value set by the last icon that changes it. The wild cycle
				// duration replaces the icon animation length whenever the item has wild reels and
				// a wild icon.
				foreach (var iconIndex in animationData[i].IconsBatch)
				{
					if (iconIndex.IsAnimated)
					{
						SceneObject icon = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
						AbstractIntervalAction iconAnimation;
						if (icon != null && icon.Actions.TryGetValue(animation, out iconAnimation) && iconAnimation.Duration > pause)
						{
							pause = iconAnimation.Duration;
						}

						if (animationData[i].Wilds.Count > 0 && wildActivator != null)
						{
							IconIndex firstWild = animationData[i].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
							if (firstWild != null)
							{
								pause = wildActivator.AnimationDuration(new ReelActivatorParameters(iconIndex.Reel, firstWild.Line, firstWild.DrawableIndex, WildActivator.CycleAnimation));
							}
						}

						actions.Add(ActionPlans.Line.StartAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, FastString.Make("repeated")));
					}
					else if (wildActivator != null)
					{
						// An icon that is not animated still sets pause to the wild cycle duration
						// when an activator exists.
						pause = wildActivator.AnimationDuration(new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation));
					}
				}
				actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
				actions.Add(pause > 0.0f ? new TimedAction(blinkAction, pause) : blinkAction);
				// Stops the animation on every icon of the item, including ones that never started
				// it.
				actions.AddRange(animationData[i].IconsBatch.Select(iconIndex =>
					ActionPlans.Line.StopAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, FastString.Make("repeated"))));
				actions.Add(ActionPlans.Line.ClearLines(renderer));
			}
		}

		public virtual AbstractIntervalAction StartLineAnimations (
			IReelsLinesObject renderer, AnimationLinesData animationData, FastString animation, 
			float blinkDuration, int blinkIterations, List<int> wildIcons, 
			IWildEnumerator wildEnumerator, List<List<int>> viewReels)
		{
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			// A single blink instance is shared by item 0 and every single-line item, used either
			// directly or inside a TimedAction.
			AbstractIntervalAction blink = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);

			// Item 0 is skipped when it has no paylines, for example in a scatter-only win, and
			// presentation starts with item 1.
			if (animationData[0].LinesBatch.Count > 0)
			{
				ProcessWinningLinesAnimations(actions, blink, renderer, animationData[0], animation,
					  blinkDuration, blinkIterations, wildIcons, wildEnumerator, viewReels);
			}
			
			ProcessSingleLineAnimations(actions, blink, renderer, animationData, animation,
				blinkDuration, blinkIterations, wildIcons, wildEnumerator, viewReels);

			// Returns an EmptyAction when nothing was queued, such as when there is no payline in
			// item 0 and no further items.
			if(actions.Count > 0)
				return new SequenceAction(actions);

			return new EmptyAction();
		}

		public virtual AbstractIntervalAction StartLineSound(AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
		{
			// The start-spin sound is stopped first, before any win sound plays.
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>()
			{
				ActionPlans.Sounds.Stop(sounds.GetStartSpinSound())
			};

			if (animationData[0].LinesBatch.Count != 0)
			{
				ProcessWinningLinesSound(actions, animationData[0], blinkDuration, blinkIterations, sounds,
					wildIcons, wildEnumerator, viewReels);
			}

			ProcessSingleLinesSound(actions, animationData, animation, blinkDuration,
				blinkIterations, wildIcons, wildEnumerator, viewReels);
			if (actions.Count > 0)
				return new SequenceAction(actions);
			return new EmptyAction();
		}

		/// <summary>
		/// Plays the win sound for item 0 and keeps it playing for the same time that
		/// ProcessWinningLinesAnimations gives the blink.
		/// </summary>
		public virtual void ProcessWinningLinesSound(List<AbstractIntervalAction> actions, AnimationLinesDataItem animationDataItem, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
		{
			//Actions animates wilds, then blinks the lines, therefore we're calculating the delay
			float delay = 0;
			if (wildActivator != null && animationDataItem.Wilds.Count > 0)
			{
				IconIndex icon = animationDataItem.IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
				if (icon != null)
				{
					delay = wildActivator.AnimationDuration(new ReelActivatorParameters(icon.Reel, icon.Line, icon.DrawableIndex, WildActivator.CycleAnimation));
				}
			}

			actions.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));
			// With no wild delay, the length comes from a blink built with no renderer, used only
			// to read its Duration for the same settings.
			actions.Add(ActionPlans.Delay(delay > 0 ? delay : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration));
			actions.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
		}

		public virtual void ProcessSingleLinesSound(List<AbstractIntervalAction> actions,
			AnimationLinesData animationData,
			FastString animation,
			float blinkDuration,
			int blinkIterations,
			List<int> wildIcons,
			IWildEnumerator wildEnumerator,
			List<List<int>> viewReels)
		{
			// Mirrors ProcessSingleLineAnimations item by item, so each sound plays, waits and
			// stops over the span that item's lines are shown.
			for (int i = 1; i < animationData.Count; i++)
			{
				float duration = 0.0f;
				int wildIndex = -1;
				foreach (var iconIndex in animationData[i].IconsBatch)
				{
					if (iconIndex.IsAnimated)
					{
						SceneObject icon = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
						AbstractIntervalAction iconAnimation;
						if (icon != null && icon.Actions.TryGetValue(animation, out iconAnimation) && iconAnimation.Duration > duration)
						{
							duration = iconAnimation.Duration;
						}
						if (animationData[i].Wilds.Count > 0 && wildActivator != null)
						{
							int iconIndexx = -1;
							// This loop leaves the last wild icon in the batch, while the
							// animation side takes the first; the chosen id feeds the icon index
							// lookup below.
							foreach (IconIndex wildIcon in animationData[i].IconsBatch.Where(icon2 => wildIcons.Any(wild => wild == icon2.DrawableIndex)))
							{
								iconIndexx = wildIcon.DrawableIndex;
							}

							if (iconIndexx != -1)
							{
								// Looks up the wild's icon index for this icon's reel and row,
								// then sets the duration to that wild's cycle animation length.
								int index = wildEnumerator.GetIconIndex(iconIndexx, iconIndex.Reel, iconIndex.Line, viewReels);
								duration = wildActivator.AnimationDuration(new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, index, WildActivator.CycleAnimation));
							}

						}
						// Keeps the drawable id of the first animated icon that is not a wild; it
						// stays -1 if every animated icon is a wild.
						if (wildIndex == -1 && wildIcons.All((wildIcon) => wildIcon != iconIndex.DrawableIndex))
						{
							wildIndex = iconIndex.DrawableIndex;
						}
					}
				}

				// Durations up to 0.0001 count as none and fall back to the blink length for the
				// configured duration and iterations.
				duration = duration > 0.0001f ? duration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration;
				// The item's sound is chosen by the non-wild icon id found above, which may be -1.
				BaseSoundSceneObject sound = engine.IconModel.GetIconSound(wildIndex);
				actions.Add(ActionPlans.Sounds.Play(sound));
				actions.Add(ActionPlans.Delay(duration));
				actions.Add(ActionPlans.Sounds.Stop(sound));
			}
		}
	}
}
