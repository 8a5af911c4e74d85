/*
 * Builds the Evtero action sequences this game uses for free-spin line wins and for stopping reels
 * with anticipation. BuildFreeSpinsLineAnimation first looks for wild icons on the winning lines.
 * With none, it defers to the base class. Otherwise it draws the lines, then runs the wild
 * animation on one icon per reel alongside line blinking, then stops those animations and clears
 * the lines. BuildStopAnticipatedSpinPlan delegates to AnticipationSpinStop. That method lays out
 * one flat action list across all reels, and later steps replace or insert entries at indices
 * saved earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Games.Common;
using MonoActionPlans = ReelsEngine.BaseGame.ActionPlans;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
	internal class RichesOfAsgardActionPlanBuilder : RegularWildActionPlanBuilder
	{
		public RichesOfAsgardActionPlanBuilder(ReelEngine engine, ILineModel lineModel, ReelsEngine.ReelsSceneObjects.IReelsLinesObject lineRenderer, FastString animationName,
			IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons,
			List<int> scatterIcons, IWildEnumerator wildEnumerator)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
		}

		/// <summary>
		/// Always passes -1 as wildIconIndex, whatever the caller supplied.
		/// </summary>
		protected override AnimationLinesDataItem MakeExcludedLineDataItem(ReelsEngine.BaseGame.ReelNetAPI.Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
		{
			return base.MakeExcludedLineDataItem(winLine, viewReels, -1);
		}

		public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<ReelsEngine.BaseGame.ReelNetAPI.Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
		{
			// Maps each reel index to the row of the first wild found on it across all win lines;
			// later wilds on the same reel are ignored.
			var wildReels = new Dictionary<int, int>();

			foreach (var l in winLines)
			{
				foreach (var i in l.IconsIndexes)
				{
					// Positions run row by row, while viewReels is indexed [reel][row]; with
					// reelCount 5, index 7 is reel 2, row 1.
					var reelIndex = i % reelCount;
					var rowIndex = i / reelCount;
					var icon = viewReels[reelIndex][rowIndex];

					if (WildIcons.Contains(icon) && !wildReels.ContainsKey(reelIndex))
						wildReels[reelIndex] = rowIndex;
				}
			}

			if (wildReels.Keys.Count == 0)
				return base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
			else
			{
				var winBatch = new AnimationLinesDataItem();
				
				foreach (var line in winLines.Where(line => line.LineIndex != 0))
					winBatch.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));

				// The blink is held for the longest animationName duration among all wild icons;
				// WildIcons cannot be empty here because a wild was found.
				var wildLineDuration = WildIcons.Select(p => engine.IconModel.Icon(0, p, true).Actions[animationName].Duration).Max();
				var parallelStart = new List<AbstractIntervalAction>();
				parallelStart.AddRange(from key in wildReels.Keys select MonoActionPlans.Line.StartAnimationOnIcon(engine, key, wildReels[key], animationName));
				parallelStart.Add(new TimedAction(MonoActionPlans.Line.Blink(lineRenderer, config.BlinkDuration, config.BlinkIterations), wildLineDuration));

				// Order: start win sound, draw lines, run wild animations and blink together, then
				// stop each wild animation, clear lines and stop the win sound.
				var actions = new List<AbstractIntervalAction> {
					ReelsEngine.BaseGame.ActionPlans.Sounds.Play(sounds.GetWinSound()),
					MonoActionPlans.Line.AddLinesToDraw(lineRenderer, winBatch.LinesBatch),
					new ParallelAction(parallelStart)
				};

				actions.AddRange(from key in wildReels.Keys select MonoActionPlans.Line.StopAnimationOnIcon(engine, key, wildReels[key], animationName));

				actions.Add(MonoActionPlans.Line.ClearLines(lineRenderer));
				actions.Add(ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(sounds.GetWinSound()));

				return new SequenceAction(actions);
			}
		}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
		{
			var stopActions = new List<AbstractIntervalAction> { AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds) };

			// The start-spin sound fades out only when no visible cell holds the progress panel
			// icon; otherwise it keeps playing.
			if (viewReels.SelectMany(p => p).All(p => p != ProgressPanelConstants.IconIndex))
				stopActions.Add(ReelsEngine.BaseGame.ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound()));

			return new SequenceAction(stopActions, true);
		}

		private AbstractIntervalAction AnticipationSpinStop(ReelEngine reelEngine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig,
													IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds)
		{
			// Per anticipator: anticipators counts eligible reels reached so far, iterIcons counts
			// those showing its icon, and stoppedAnticipators marks ones that can no longer reach
			// MinIconsForWin.
			var anticipators = new int[config.AnticipationIcons.Length];
			var iterIcons = new int[config.AnticipationIcons.Length];
			var stoppedAnticipators = new bool[config.AnticipationIcons.Length];

			var actionsList = new List<AbstractIntervalAction>();

			var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);

			Action<int> playStop = reel =>
			{
				var reetStopSound = sounds.GetStopReelSound(reel);

				if (reetStopSound != null)
					reetStopSound.Play();
			};

			// playStop stays subscribed for the whole plan and is removed by the final action, so
			// every reel direction change plays that reel's stop sound if it has one.
			actionsList.Add(new FuncAction(() => { reelEngine.ReelDirectionChange += playStop; }, true));

			for (int i = 0; i < viewReels.Count; ++i)
			{
				var closureReel = i;

				// Saved so this reel's delay can be swapped for ContinueDurationAnticipating once
				// an anticipator is one icon short.
				var stopDelay = actionsList.Count;
				actionsList.Add(ReelsEngine.BaseGame.ActionPlans.Delay(spinConfig.SpinStopDelay));

				actionsList.Add(new FuncAction(() => reelEngine.Stop(closureReel, viewReels[closureReel]), true));

				// Position right after this reel's Stop; the acceleration sequence is inserted
				// here. The insertion shifts later entries but not stopDelay, which lies before
				// it.
				var anticipatorConditionPlan = actionsList.Count;

				// Speeds every reel after the current one to AnticipatedSpinSpeed over
				// AcceleratedDuration.
				Action action = () =>
				{
					for (int k = closureReel + 1; k < reelEngine.ReelConfig.ReelCount; ++k)
						reelEngine.ChangeVelocity(k, velocity, config.AcceleratedDuration);
				};

				for (int j = 0; j < config.AnticipationIcons.Length; j++)
				{
					var closureAnticipator = j;

					if (stoppedAnticipators[closureAnticipator] == false)
					{
						if (Array.IndexOf(config.AnticipationReels[closureAnticipator], closureReel) != -1)
						{
							anticipators[closureAnticipator]++;

							var affectedReels =
								viewReels.Select((r, index) => new {Reels = r, Index = index}).Where(r => r.Reels.Contains(config.AnticipationIcons[closureAnticipator])).Select(r => r.Index)
									.ToList();

							// With MinIconsForWin 3 and two icons already seen on earlier reels, 2
							// >= 2 holds and this reel's delay is lengthened.
							if (iterIcons[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
							{
								actionsList[stopDelay] = ReelsEngine.BaseGame.ActionPlans.Delay(config.ContinueDurationAnticipating);
							}

							if (viewReels[closureReel].Contains(config.AnticipationIcons[j]))
							{
								var currentAnticipatorIcons = iterIcons[closureAnticipator];

								++iterIcons[closureAnticipator];

								//last anticipator start
								if (iterIcons[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
								{
									// Reached when this reel makes the count MinIconsForWin - 1,
									// for example the second icon of three. The sequence waits for
									// the reel, plays the acceleration sound and speeds up the
									// remaining reels.
									var doneActions = new List<AbstractIntervalAction>
									{
										ReelsEngine.BaseGame.ActionPlans.Spin.WaitForStopReel(reelEngine, closureReel),
										ReelsEngine.BaseGame.ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()),
										new FuncAction(action, false),
									};

									actionsList.Insert(anticipatorConditionPlan, new SequenceAction(doneActions, true));
								}
								else
								{
									actionsList.Add(ReelsEngine.BaseGame.ActionPlans.Spin.WaitForStopReel(reelEngine, closureReel));
								}

								var iconIndex = config.AnticipationIcons[j];
								// FindIndex yields the first row on this reel holding the icon.
								var iconPosition = viewReels[closureReel].FindIndex(x => x == iconIndex);

								actionsList.Add(new ParallelAction(
									new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, iconPosition, iconIndex, closureAnticipator)), true),
									ReelsEngine.BaseGame.ActionPlans.Sounds.Play(sounds.GetAnticipatorSound(currentAnticipatorIcons, closureAnticipator))));
							}
							else
							{
								// Gives up when eligible reels left plus icons seen cannot reach
								// the minimum. With 5 eligible reels, min 3 and one icon: after 3
								// reels 5-3+1=3 is not below 3; after 4 reels 5-4+1=2 is.
								if (config.AnticipationReels[closureAnticipator].Length - anticipators[closureAnticipator] + iterIcons[closureAnticipator] < config.MinIconsForWin[closureAnticipator])
								{
									// If no icon was ever seen nothing was started, so only the
									// stopped flag is set.
									if (iterIcons[closureAnticipator] != 0)
									{
										actionsList.Add(ReelsEngine.BaseGame.ActionPlans.Spin.WaitForStopReel(reelEngine, closureReel));

										actionsList.Add(ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

										var isLose = iterIcons[closureAnticipator] < config.MinIconsForWin[closureAnticipator];

										actionsList.Add(new FuncAction(() =>
										{
											foreach (var reel in affectedReels)
											{
												// affectedReels covers every visible reel holding
												// the icon, so reels still spinning at this point
												// are included if eligible.
												if (Array.IndexOf(config.AnticipationReels[closureAnticipator], reel) >= 0 && isLose)
													anticipatorActivators.Stop(new ReelActivatorParameters(reel, closureAnticipator, -1, closureAnticipator));
											}
										}, true));

										// Stops the anticipator sounds for counts 0 to iterIcons -
										// 1, the same indices used as currentAnticipatorIcons when
										// each was started.
										for (int k = 0; k < iterIcons[closureAnticipator]; k++)
										{
											var reel = k;

											actionsList.Add(new FuncAction(() =>
											{
												var sound = sounds.GetAnticipatorSound(reel, closureAnticipator);

												if (sound != null)
												{
													sound.Stop();
												}
											}, true));
										}
									}

									stoppedAnticipators[closureAnticipator] = true;
								}
							}
						}
					}
				}
			}
			// After the last reel stops, the acceleration sound is stopped in every case and the
			// direction-change handler is removed.
			actionsList.Add(ReelsEngine.BaseGame.ActionPlans.Spin.WaitForStopReel(reelEngine, reelEngine.ReelConfig.ReelCount - 1));
			actionsList.Add(ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
			actionsList.Add(new FuncAction(() => reelEngine.ReelDirectionChange -= playStop, true));

			return new SequenceAction(actionsList, true);
		}
	}
}
