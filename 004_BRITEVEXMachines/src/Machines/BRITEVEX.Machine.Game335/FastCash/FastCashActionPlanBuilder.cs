/*
 * Builds the win-presentation action plans for this slot game and takes over from the inherited
 * plans whenever the visible reels show a fast-cash icon; otherwise each build method hands off to
 * the base class. Each fast-cash build first totals the win lines into two fields. It then
 * sequences a fast-cash stage, which reports the fast-cash subtotal through AddCash, ahead of a
 * line stage, which reports the full total. The reporting FuncActions read those fields when they
 * run, not when they are built, so a later build that runs before playback changes what an earlier
 * plan reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game335.Common;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game335
{
	internal class FastCashActionPlanBuilder : RegularWildActionPlanBuilder
	{
		private readonly FastCashComponent _fastCashComponent;
		/// <summary>
		/// Sum of every win line's amount; reset on each build by CalculateWinAmount.
		/// </summary>
		private double _totalWinAmount;
		/// <summary>
		/// Sum of the wins that CalculateWinAmount counts as fast cash (line index 0 with a single
		/// icon).
		/// </summary>
		private double _fastCashWinAmount;
		/// <summary>
		/// Starts as an empty delegate, so invoking it does nothing until the owning component
		/// assigns a handler.
		/// </summary>
		public Action<double> AddCash = delegate { };

		public FastCashActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
			FastString animationName, IReelAnimationActivator anticipatorActivator,
			IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons,
			List<int> scatterIcons, IWildEnumerator wildEnumerator, FastCashComponent fastCashComponent) :
				base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator,
					featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
			_fastCashComponent = fastCashComponent;
		}

		public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels,
			ISpinConfig config, IReelSoundModel sounds)
		{
			if (!FastCashCommon.DoReelsContainSymbolWithIndex(viewReels, FastCashCommon.FastCashIconIds))
			{
				return base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
			}

			// The first data item batches every payline together; the items added after it hold
			// one payline each.
			var trueLines = new AnimationLinesData();
			var trueLinesDataItem = new AnimationLinesDataItem();
			CalculateWinAmount(winLines);
			var fastCashLines = _fastCashComponent.GetFastCashAnimationLinesData(winLines, viewReels);

			// Index 0 marks wins that are not paylines, and paylines are numbered from 1, so
			// LineIndex 3 looks up lineModel.GetLine(2).
			foreach (Line line in winLines.Where(line => (line.LineIndex != 0)))
			{
				trueLinesDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}

			trueLines.Add(trueLinesDataItem);

			foreach (Line line in winLines.Where(p => p.LineIndex != 0))
			{
				trueLinesDataItem = MakeExcludedLineDataItem(line, viewReels, -1);
				trueLines.Add(trueLinesDataItem);
			}

			var parallelActionPlans = new List<AbstractIntervalAction>();

			AbstractIntervalAction fastCashActionPlan = FastCashComponent.StartFastCashLineAnimations(engine,
				lineRenderer, fastCashLines, animationName, config.BlinkDuration, config.BlinkIterations);

			AbstractIntervalAction fastCashSoundActionPlan = FastCashComponent.GetFastCashLineSoundActionList(engine,
				lineRenderer, fastCashLines, config.BlinkDuration, config.BlinkIterations);

			// The fast-cash stage reports the fast-cash subtotal while its animation and sound
			// play in parallel.
			var fastParallelAction = new ParallelAction(new FuncAction(() => { AddCash.Invoke(_fastCashWinAmount); }),
				fastCashActionPlan, fastCashSoundActionPlan);

			AbstractIntervalAction trueLineActionPlan = ActionPlans.Line.StartLineAnimations(engine, lineRenderer, trueLines,
				animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels,
				wildActivator);

			AbstractIntervalAction trueLinesoundActionPlan = GetStartLineSoundAction(trueLines, config, sounds);

			// The line stage reports the full total, replacing the subtotal shown just before.
			var trueParallelAction = new ParallelAction(new FuncAction(() => { AddCash.Invoke(_totalWinAmount); }),
				trueLineActionPlan,
				trueLinesoundActionPlan);

			parallelActionPlans.Add(fastParallelAction);
			parallelActionPlans.Add(trueParallelAction);

			var commonActions = new List<AbstractIntervalAction>();
			commonActions.Add(fastCashActionPlan);
			commonActions.Add(trueLineActionPlan);

			// The loop reuses the same fast-cash and line animation instances without the
			// callbacks or sounds, so replays never report the amounts again.
			var repeatParallelAction = new RepeatAction(new SequenceAction(commonActions));
			parallelActionPlans.Add(repeatParallelAction);

			// Order is fast-cash stage, then line stage, then the repeating replay.
			return new SequenceAction(parallelActionPlans);
		}

		public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels,
			ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
		{
			if (!FastCashCommon.DoReelsContainSymbolWithIndex(viewReels, FastCashCommon.FastCashIconIds))
			{
				return base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds);
			}

			AnimationLinesData fastCashLines = _fastCashComponent.GetFastCashAnimationLinesData(winLines, viewReels);
			CalculateWinAmount(winLines);

			var animationData = new AnimationLinesData();
			var animationDataItem = new AnimationLinesDataItem();
			foreach (Line line in winLines.Where(p => p.LineIndex != 0))
			{
				animationDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}

			// Recorded before the scatter item is added, so it is true only when no payline won.
			bool noLineWins = animationDataItem.LinesBatch.Count == 0;
			animationData.Add(animationDataItem);

			animationDataItem = new AnimationLinesDataItem();
			// Positions are flattened as row * reelCount + reel: with reelCount 5, position 7 is
			// reel 2, row 1. The first index-0 win whose first position shows a scatter icon is
			// taken as the scatter win.
			Line scatterLine =
				winLines.FirstOrDefault(
					p =>
						(p.LineIndex == 0) && ScatterIcons.Contains(viewReels[p.IconsIndexes.First()%reelCount][p.IconsIndexes.First()/reelCount]));
			if (scatterLine != null)
			{
				if (scatterLine.IconsIndexes != null)
				{
					foreach (int icon in scatterLine.IconsIndexes)
					{
						// Each scatter position gets a yellow outline and an icon entry for its
						// animation.
						animationDataItem.LinesBatch.Add(new ColoringLine(Color.Yellow,
							lineModel.GetSymbolBoundLine(icon).Line));
						int reelIndex = icon%reelCount;
						int iconIndex = icon/reelCount;
						int iconId = viewReels[reelIndex][iconIndex];
						animationDataItem.IconsBatch.Add(new IconIndex(reelIndex, iconIndex, iconId));
					}
				}
			}
			animationData.Add(animationDataItem);

			var actions = new List<AbstractIntervalAction>();

			// With no payline wins, the start-spin sound is stopped before the scatter
			// presentation begins.
			if (noLineWins)
			{
				actions.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
			}
			var fastParallelAction = new ParallelAction(new FuncAction(() => { AddCash(_fastCashWinAmount); }),
				_fastCashComponent.GetFastCashAnimatinonAction(fastCashLines, viewReels, config));
			actions.Add(fastParallelAction);

			ParallelAction parallelAction = new ParallelAction(new FuncAction(() => { AddCash(_totalWinAmount); }),
				ActionPlans.Line.StartLineAnimations(engine, lineRenderer, animationData, animationName,
					config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
				RegularWildActionPlans.Sounds.StartLineSound(engine, animationData, animationName,
					config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, false));

			actions.Add(parallelAction);
			return new SequenceAction(actions);
		}

		public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines,
			List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			if (!FastCashCommon.DoReelsContainSymbolWithIndex(viewReels, FastCashCommon.FastCashIconIds))
			{
				// Calls the base implementation directly because this class overrides
				// BuildCommonAnimation; free spins blink for the configured number of iterations.
				return base.BuildCommonAnimation(winLines, viewReels, config, sounds, config.BlinkIterations);
			}

			return BuildCommonAnimation(winLines, viewReels, config, sounds, config.BlinkIterations);
		}

		public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines,
			List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			if (!FastCashCommon.DoReelsContainSymbolWithIndex(viewReels, FastCashCommon.FastCashIconIds))
			{
				// Auto spins blink once, whichever path is taken.
				return base.BuildCommonAnimation(winLines, viewReels, config, sounds, 1);
			}

			return BuildCommonAnimation(winLines, viewReels, config, sounds, 1);
		}

		protected override AbstractIntervalAction BuildCommonAnimation(List<Line> winLines, List<List<int>> viewReels,
			ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
		{
			// Runs before the empty check, so both totals drop to 0 when there are no wins.
			CalculateWinAmount(winLines);

			if (winLines.Count == 0)
			{
				// No wins produce only a pause of NoWinDelay seconds.
				return ActionPlans.Delay((float)config.NoWinDelay);
			}

			var fastCashLines = _fastCashComponent.GetFastCashAnimationLinesData(winLines, viewReels);
			var fastParallelAction = new ParallelAction(new FuncAction(() => { AddCash.Invoke(_fastCashWinAmount); }),
				_fastCashComponent.GetFastCashAnimatinonAction(fastCashLines, viewReels, config));

			var linesData = new AnimationLinesData();
			var linesDataItem = new AnimationLinesDataItem();

			foreach (Line line in winLines.Where(line => line.LineIndex != 0))
			{
				linesDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}
			linesData.Add(linesDataItem);

			// The fast-cash stage runs first, then the total is reported, and the line animation
			// is framed by the start and stop of the win sound.
			var actions = new List<AbstractIntervalAction>
			{
				fastParallelAction,
				new FuncAction(() => { AddCash.Invoke(_totalWinAmount); }),
				ActionPlans.Sounds.Play(sounds.GetWinSound()),
				ActionPlans.Line.StartLineAnimations(engine, lineRenderer, linesData, animationName,
					config.BlinkDuration, blinkIterations, WildIcons, WildEnumerator, viewReels,
					wildActivator),
				ActionPlans.Sounds.Stop(sounds.GetWinSound())
			};

			return new SequenceAction(actions);
		}

		/// <summary>
		/// Example: wins of 2.0 on payline 4, 1.5 on index 0 with one icon, and 3.0 on index 0 with
		/// three icons give a total of 6.5 and fast cash of 1.5.
		/// </summary>
		private void CalculateWinAmount(List<Line> winLines)
		{
			_totalWinAmount = 0;
			_fastCashWinAmount = 0;

			foreach (Line line in winLines)
			{
				_totalWinAmount += line.WinAmount;

				if (line.LineIndex == 0 && line.IconsIndexes.Count == 1)
				{
					_fastCashWinAmount += line.WinAmount;
				}
			}
		}
	}
}
