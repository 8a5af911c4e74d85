/*
 * Builds the action plans that show a spin's outcome on the reels for this game: win-line blinking
 * with wild icon animations, scatter wins, and a reel-by-reel stop with anticipation slowdowns.
 * CreateWildsAnimations collects the wild positions on the winning lines. As a side effect it
 * stores the longest wild animation length and a prepared series of stop actions in fields. The
 * line and scatter builders call it first and then rely on those fields, so it must run before
 * their plans are assembled. The anticipated stop plan reads the current stop response from the
 * game state machine to decide whether the last reel gets a five-of-a-kind slowdown.
 */
using ReelNetAPI = ReelsEngine.BaseGame.ReelNetAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game315
{
	internal class LuckyDerbyActionPlanBuilder : RegularWildActionPlanBuilder
	{
		#region Properties and Fields

		/// <summary>
		/// Wild icon id that is left out of the set animated on every winning line; the other ids
		/// from WildIcons stay in that set.
		/// </summary>
		private const int WILD_ORDINARY_ICON = 21;

		/// <summary>
		/// Wild ids that CreateWildsAnimations animates on winning lines: WildIcons minus
		/// WILD_ORDINARY_ICON.
		/// </summary>
		private readonly List<int> _wildsAnimateOnAllWinLines;
		private readonly GameStateMachine<SpinResponseEx> _gameStateMachine;
		/// <summary>
		/// Stop actions for the wild positions found by the latest CreateWildsAnimations call,
		/// appended by StartLineAnimations after the first blink; it is rebuilt on each call, so it
		/// belongs to the most recently built plan.
		/// </summary>
		private SeriesAction _stopWildAnimations;

		/// <summary>
		/// Longest default animation duration among the wilds found by the latest
		/// CreateWildsAnimations call, or zero when none were found.
		/// </summary>
		private float _maxWildsDuration;

		#endregion

		#region Constructors and Destructors

		public LuckyDerbyActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName,
			IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, 
			List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, GameStateMachine<SpinResponseEx> gameStateMachine) 
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
			_gameStateMachine = gameStateMachine;
			// Copies the list so that removing the id leaves the base class's WildIcons unchanged;
			// Remove does nothing if the id is absent.
			_wildsAnimateOnAllWinLines = new List<int>(WildIcons);
			_wildsAnimateOnAllWinLines.Remove(WILD_ORDINARY_ICON);
		}

		#endregion

		protected override AbstractIntervalAction BuildCommonAnimation(List<ReelNetAPI.Line> winLines, List<List<int>> viewReels,
			ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
		{
			// With no winning lines, only the configured no-win pause is played.
			if (winLines.Count == 0)
			{
				return ActionPlans.Delay(config.NoWinDelay);
			}

			var animationData = new AnimationLinesData();
			var dataItem = new AnimationLinesDataItem();

			// Line index zero is not mapped to a payline; the others are one-based, so LineIndex 3
			// draws lineModel.GetLine(2).
			foreach (var line in winLines.Where(line => line.LineIndex != 0))
			{
				dataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}

			animationData.Add(dataItem);

			// Must run before the list below is built, because it sets _maxWildsDuration, which
			// the EmptyAction reads.
			var animationsParallelAction = CreateWildsAnimations(winLines, viewReels);

			// The empty action keeps the parallel block running for at least the longest wild
			// animation; when any wilds animate, the lines blink one extra time, so a
			// BlinkIterations of 3 becomes 4.
			var actions = new List<AbstractIntervalAction>
			{
				ActionPlans.Sounds.Play(sounds.GetWinSound()),
				new ParallelAction
				{
					new EmptyAction { Duration = _maxWildsDuration },
					animationsParallelAction,
					ActionPlans.Line.StartLineAnimations(engine, lineRenderer, animationData, animationName, 
						config.BlinkDuration, animationsParallelAction.ChildActions.Count > 0 ? config.BlinkIterations + 1 : config.BlinkIterations,
						WildIcons, WildEnumerator, viewReels, wildActivator)
				},
				ActionPlans.Sounds.Stop(sounds.GetWinSound()),
				ActionPlans.Line.ClearLines(lineRenderer)
			};

			return new SequenceAction(actions);
		}

		public override AbstractIntervalAction BuildScatterLineAnimation(
			List<ReelNetAPI.Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IAnticipationConfig anticipatorConfig,
			IReelSoundModel sounds)
		{
			// Wild animations finish before the base scatter plan starts.
			var animationsParallelAction = CreateWildsAnimations(winLines, viewReels);

			return new SeriesAction(
				animationsParallelAction,
				base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds));
		}

		public override AbstractIntervalAction BuildRegularLineAnimation(
			List<ReelNetAPI.Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IReelSoundModel sounds)
		{
			var animationsParallelAction = CreateWildsAnimations(winLines, viewReels);

			var animationData = new AnimationLinesData();
			var dataItem = new AnimationLinesDataItem();

			// The first batch draws all paylines together; each payline then gets its own batch
			// from MakeExcludedLineDataItem, and StartLineAnimations plays these batches one after
			// another.
			foreach (var line in winLines.Where(line => line.LineIndex != 0))
			{
				dataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}

			animationData.Add(dataItem);

			foreach (var line in winLines.Where(p => p.LineIndex != 0))
			{
				dataItem = MakeExcludedLineDataItem(line, viewReels, -1);
				animationData.Add(dataItem);
			}

			var actions = new List<AbstractIntervalAction>
			{
				new ParallelAction
				{
					// The whole cycle repeats: wild animations, the combined blink, then the
					// per-line blinks. The win sound action runs alongside it.
					new RepeatAction(StartLineAnimations(engine, lineRenderer, animationData, animationName,
						config.BlinkDuration, config.BlinkIterations,
						WildIcons, WildEnumerator, viewReels, animationsParallelAction, wildActivator)),
					GetStartLineSoundAction(animationData, config, sounds)
				}
			};

			return new SeriesAction(actions);
		}

		private ParallelAction CreateWildsAnimations(IEnumerable<ReelNetAPI.Line> winLines, List<List<int>> viewReels)
		{
			// Positions as (reel, row) pairs, used to skip a wild cell that several winning lines
			// share.
			var wilds = new List<Tuple<int, int>>();
			_maxWildsDuration = 0;

			foreach (var winLine in winLines)
			{
				foreach (var iconIndex in winLine.IconsIndexes)
				{
					// Icon indexes run row by row over the visible grid, so with 5 reels index 12
					// is reel 2, row 2.
					var reelIndex = iconIndex % reelCount;
					var lineIndex = iconIndex / reelCount;
					var iconId = viewReels[reelIndex][lineIndex];
					
					if (_wildsAnimateOnAllWinLines.Contains(iconId)
						&& !wilds.Any(wild => wild.Item1 == reelIndex && wild.Item2 == lineIndex))
					{
						var icon = engine.IconModel.Icon(0, iconId);
						// Duration of the icon's action stored under the empty key; the longest
						// one found becomes _maxWildsDuration.
						var animDuration = icon.Actions[string.Empty].Duration;

						if (animDuration > _maxWildsDuration)
						{
							_maxWildsDuration = animDuration;
						}

						wilds.Add(new Tuple<int, int>(reelIndex, lineIndex));
					}
				}
			}

			var actions = wilds.Select(wild => ActionPlans.Line.StartAnimationOnIcon(engine, wild.Item1, wild.Item2, animationName)).ToList();

			// Built now but played later by StartLineAnimations, in the same order as the starts.
			_stopWildAnimations = new SeriesAction(wilds.Select(wild => ActionPlans.Line.StopAnimationOnIcon(engine, wild.Item1, wild.Item2, animationName)).ToList());

			return new ParallelAction(actions);
		}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
		{
			var response = _gameStateMachine.Stop.CurrentResponse;
			// True when some winning line covers at least all reels but one, such as 4 or more
			// icons with 5 reels; a null WinLines list gives false.
			var isPossibleFiveOfKinde = response.WinLines != null && response.WinLines.Any(winLine => winLine.IconsIndexes.Count >= viewReels.Count - 1);

			return new SequenceAction(
				new List<AbstractIntervalAction> { AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds, isPossibleFiveOfKinde), ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound()) }, true);
		}

		private AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig,
			IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds, bool isPossibleFiveOfKinde)
		{
			// Per anticipator, indexed like config.AnticipationIcons: how many of its listed reels
			// have been examined, how many showed its icon, and whether it has been given up.
			var reelsChecked = new int[config.AnticipationIcons.Length];
			var iconsFound = new int[config.AnticipationIcons.Length];
			var anticipatorSounds = new bool[config.AnticipationIcons.Length];
			var actions = new List<AbstractIntervalAction>();
			var anticipationVelocity = new Vector2D(0, config.AnticipatedSpinSpeed);
			var regularVelocity = new Vector2D(0, spinConfig.SpinSpeed);
			// Plays a reel's stop sound when the engine reports a direction change; it is
			// subscribed when the plan starts and removed after the last reel stops.
			Action<int> playstop = reel =>
			{
				var soundPlan = sounds.GetStopReelSound(reel);

				if (soundPlan != null)
				{
					soundPlan.Play();
				}
			};

			actions.Add(new FuncAction(() =>
			{
				engine.ReelDirectionChange += playstop;
			}, true));

			for (int reel = 0; reel < viewReels.Count; ++reel)
			{
				var closureReel = reel;
				// The delay slot's position is kept so it can later be swapped for the longer
				// anticipation delay; later inserts land after it, so the index stays valid.
				var delayIndex = actions.Count;

				actions.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));

				// With a possible five of a kind, the last reel is not stopped right away; its
				// stop is added further down, after its slowdown.
				var isFiveOfKindReel = isPossibleFiveOfKinde && reel + 1 == viewReels.Count;

				if (!isFiveOfKindReel)
				{
					actions.Add(new FuncAction(() => engine.Stop(closureReel, viewReels[closureReel]), true));
				}

				// Anticipation steps are inserted here, right after this reel's stop; several
				// inserts at this index end up in reverse order of insertion.
				var anticipationsIndex = actions.Count;
				var fiveOfKindReelStopped = false;

				for (var anticipatorNum = 0; anticipatorNum < config.AnticipationIcons.Length; ++anticipatorNum)
				{
					// Except on the five-of-a-kind reel, the last anticipator is never processed.
					if (!isFiveOfKindReel && anticipatorNum + 1 == config.AnticipationIcons.Length)
					{
						break;
					}
					
					// Only anticipators that have not been given up are checked, and only on the
					// reels listed for them.
					if (!anticipatorSounds[anticipatorNum] && Array.IndexOf(config.AnticipationReels[anticipatorNum], reel) != -1)
					{
						var closureAnticipator = anticipatorNum;

						reelsChecked[anticipatorNum]++;

						// If earlier reels already leave this anticipator one icon short of a win,
						// this reel stops after ContinueDurationAnticipating instead of the normal
						// delay.
						if (iconsFound[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1 && !isFiveOfKindReel)
						{
							actions[delayIndex] = ActionPlans.Delay(config.ContinueDurationAnticipating);
						}

						// On the five-of-a-kind reel, the icon counts as found whether or not it
						// is shown.
						if (viewReels[reel].Contains(config.AnticipationIcons[anticipatorNum]) || isFiveOfKindReel)
						{
							iconsFound[closureAnticipator]++;

							// On reaching one icon short of MinIconsForWin, such as the second
							// icon of three, the plan waits for this reel to stop, plays the
							// acceleration sound and speeds up every later reel.
							if (iconsFound[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
							{
								var minAnticipation = new List<AbstractIntervalAction>
								{
									ActionPlans.Spin.WaitForStopReel(engine, closureReel),
									ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()),
									new FuncAction(() =>
									{
										for (var nextReel = closureReel + 1; nextReel < engine.ReelConfig.ReelCount; ++nextReel)
										{
											engine.ChangeVelocity(nextReel, anticipationVelocity, config.AcceleratedDuration);
										}
									}, false)
								};

								actions.Insert(anticipationsIndex, new SequenceAction(minAnticipation, true));
							}
							else if (isFiveOfKindReel)
							{
								// On the five-of-a-kind reel, the plan speeds the reel up, runs
								// the anticipator for the continue duration and then stops the
								// reel; fiveOfKindReelStopped prevents the plain stop added below.
								var notFinishedAnticipation = new List<AbstractIntervalAction>();

								notFinishedAnticipation.Add(ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()));
								notFinishedAnticipation.Add(new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, 0, 1, 0)), true));
								notFinishedAnticipation.Add(new FuncAction(() => engine.ChangeVelocity(closureReel, anticipationVelocity, config.AcceleratedDuration), false));
								notFinishedAnticipation.Add(ActionPlans.Delay(config.ContinueDurationAnticipating));

								actions.Add(new ParallelAction(new FuncAction(() => anticipatorActivators.Stop(new ReelActivatorParameters(closureReel, closureAnticipator, -1, closureAnticipator)), true), ActionPlans.Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));

								notFinishedAnticipation.Add(new FuncAction(() => engine.Stop(closureReel, viewReels[closureReel]), true));
								fiveOfKindReelStopped = true;

								actions.Insert(anticipationsIndex, new SequenceAction(notFinishedAnticipation));
							}
							else
							{
								actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
							}

							var anticipatedIconIndex = config.AnticipationIcons[anticipatorNum];
							// FindIndex gives -1 when the reel does not show the icon, which can
							// happen on the five-of-a-kind reel.
							var anticipatedIconPosition = viewReels[reel].FindIndex(x => x == anticipatedIconIndex);

							actions.Add(new ParallelAction(
								new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, anticipatedIconPosition, anticipatedIconIndex, closureAnticipator)), true),
								ActionPlans.Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));
						}
						else if (config.AnticipationReels[anticipatorNum].Length - reelsChecked[anticipatorNum] + iconsFound[closureAnticipator] < config.MinIconsForWin[closureAnticipator])
						{
							// Reached when the remaining listed reels cannot reach MinIconsForWin
							// even if all show the icon: with 3 listed reels, 2 checked, 0 found
							// and a minimum of 3, 3 - 2 + 0 = 1 < 3. If some icons were found, the
							// running anticipation is undone once this reel stops.
							if (iconsFound[closureAnticipator] != 0)
							{
								// Indexes of the reels that show this anticipator's icon, taken
								// from the final view when the plan is built.
								var affectedReels = viewReels.Select((r, i) => new { Reels = r, Index = i }).Where(r => r.Reels.Contains(config.AnticipationIcons[closureAnticipator])).Select(r => r.Index).ToList();
								var isLose = iconsFound[anticipatorNum] < config.MinIconsForWin[closureAnticipator];

								actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
								actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

								actions.Add(new FuncAction(() =>
								{
									foreach (var affectedReel in affectedReels)
									{
										if (Array.IndexOf(config.AnticipationReels[closureAnticipator], affectedReel) >= 0)
										{
											if (isLose)
											{
												anticipatorActivators.Stop(new ReelActivatorParameters(affectedReel, closureAnticipator, -1, closureAnticipator));
											}

											var sound = sounds.GetAnticipatorSound(affectedReel, closureAnticipator);

											if (sound != null)
											{
												sound.Stop();
											}
										}
									}

									// Later reels return to the regular spin speed.
									for (int nextReel = closureReel + 1; nextReel < engine.ReelConfig.ReelCount; ++nextReel)
									{
										engine.ChangeVelocity(nextReel, regularVelocity, spinConfig.SpinStopDelay);
									}
								}, true));
							}

							// Marks the anticipator as given up so that later reels skip it.
							anticipatorSounds[anticipatorNum] = true;
						}
					}
				}

				// If the five-of-a-kind reel did not get its stop from the anticipation branch,
				// its stop is inserted here.
				if (isFiveOfKindReel && !fiveOfKindReelStopped)
				{
					actions.Insert(anticipationsIndex, new FuncAction(() => engine.Stop(closureReel, viewReels[closureReel]), true));
				}
			}

			// After the last reel stops, the acceleration sound ends and a one-shot handler
			// removes playstop on the next ReelStoped event.
			actions.Add(ActionPlans.Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
			actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
			actions.Add(new FuncAction(() =>
			{
				// Declared first so that the lambda can remove itself from the event.
				Action<int> stop = null;

				stop = _ =>
				{
					engine.ReelStoped -= stop;
					engine.ReelDirectionChange -= playstop;
				};

				engine.ReelStoped += stop;
			}, true));

			return new SequenceAction(actions, true);
		}

		private AbstractIntervalAction StartLineAnimations(ReelEngine engine, IReelsLinesObject renderer,
			AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations,
			List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels, ParallelAction wildsParallelAction, IReelAnimationActivator wildActivator = null)
		{
			var wildAnimationDuration = 0f;
			var blinkAction = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
			var actions = new List<AbstractIntervalAction>();

			// The wild animations from CreateWildsAnimations open the sequence when there are any.
			if (wildsParallelAction != null && wildsParallelAction.ChildActions.Count > 0)
			{
				actions.Add(wildsParallelAction);
			}

			// Batch 0 holds all winning paylines, drawn together.
			if (animationData[0].LinesBatch.Count > 0)
			{
				actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));

				if (wildActivator != null && animationData[0].Wilds.Count > 0)
				{
					// The first wild icon in the batch sets how long the blink runs, through the
					// activator's cycle animation duration.
					var wild = animationData[0].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
					if (wild != null)
					{
						wildAnimationDuration = wildActivator.AnimationDuration(new ReelActivatorParameters(wild.Reel, wild.Line, wild.DrawableIndex, WildActivator.CycleAnimation));
					}

					actions.Add(new FuncAction(() => 
					{
						for (var i = 0; i < animationData[0].Wilds.Count; i++)
						{
							var wild1 = animationData[0].Wilds[i];
							var indices = animationData[0].IconsBatch.FindAll(p => p.Reel == wild1);

							foreach (var iconIndex in indices)
							{
								wildActivator.Start(new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation));
							}
						}
					}, true));
				}

				// A positive wild duration wraps the blink in a TimedAction of that length;
				// otherwise the blink runs on its own settings.
				actions.Add(wildAnimationDuration > 0f ? new TimedAction(blinkAction, wildAnimationDuration) : blinkAction);
			}

			// Stops the wild animations started above before the per-line batches play.
			if (_stopWildAnimations != null && _stopWildAnimations.ChildActions.Count > 0)
			{
				actions.Add(_stopWildAnimations);
			}

			// Each later batch is compared with the one before it so the wild cycle animations can
			// be switched between them.
			for (var i = 1; i < animationData.Count; i++)
			{
				wildAnimationDuration = 0f;
				var icons = new HashSet<IconIndex>(animationData[i - 1].IconsBatch);
				var icons2 = new HashSet<IconIndex>(animationData[i].IconsBatch);

				// After this call, icons holds the previous batch's icons that are missing from
				// the current one; their wild cycles are stopped below.
				icons.ExceptWith(icons2);
				icons2.ExceptWith(icons);

				foreach (var iconIndex in icons)
				{
					var drawableIndex = iconIndex.DrawableIndex;

					if (wildIcons.Contains(drawableIndex))
					{
						var reel = iconIndex.Reel;
						var line = iconIndex.Line;
						var wildIndex = wildEnumerator.GetIconIndex(iconIndex.DrawableIndex, reel, line, viewReels);
						var wildPosition = wildEnumerator.GetIconPosition(iconIndex.DrawableIndex, reel, line, viewReels);

						actions.Add(new FuncAction(() => wildActivator.Stop(new ReelActivatorParameters(reel, wildPosition, wildIndex, WildActivator.CycleAnimation)), true));
					}
				}

				foreach (var iconIndex in icons2)
				{
					var drawableIndex = iconIndex.DrawableIndex;

					if (wildIcons.Contains(drawableIndex))
					{
						var reel = iconIndex.Reel;
						var line = iconIndex.Line;
						var wildIndex = wildEnumerator.GetIconIndex(iconIndex.DrawableIndex, reel, line, viewReels);
						var wildPosition = wildEnumerator.GetIconPosition(iconIndex.DrawableIndex, reel, line, viewReels);

						actions.Add(new FuncAction(() => wildActivator.Start(new ReelActivatorParameters(reel, wildPosition, wildIndex, WildActivator.CycleAnimation)), true));
					}
				}

				// Animated icons play the repeated animation during this batch's blink. The blink
				// length starts from the longest animation of the given name, but a wild activator
				// duration, when present, replaces it; the value left after the loop is used.
				foreach (var iconIndex in animationData[i].IconsBatch)
				{
					if (iconIndex.IsAnimated)
					{
						var animatedIcon = engine.IconModel.Icon(0, iconIndex.DrawableIndex);
						AbstractIntervalAction intervalAction;

						if (animatedIcon != null && animatedIcon.Actions.TryGetValue(animation, out intervalAction))
						{
							if (intervalAction.Duration > wildAnimationDuration)
							{
								wildAnimationDuration = intervalAction.Duration;
							}
						}

						if (animationData[i].Wilds.Count > 0 && wildActivator != null)
						{
							var wild = animationData[i].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();

							if (wild != null)
							{
								wildAnimationDuration = wildActivator.AnimationDuration(new ReelActivatorParameters(iconIndex.Reel, wild.Line, wild.DrawableIndex, WildActivator.CycleAnimation));
							}
						}

						actions.Add(ActionPlans.Line.StartAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, FastString.Make("repeated")));
					}
					else if (wildActivator != null)
					{
						wildAnimationDuration = wildActivator.AnimationDuration(new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation));
					}
				}

				actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
				actions.Add(wildAnimationDuration > 0f ? new TimedAction(blinkAction, wildAnimationDuration) : blinkAction);

				// The repeated animations are stopped and the lines cleared before the next batch.
				foreach (var iconIndex in animationData[i].IconsBatch)
				{
					actions.Add(ActionPlans.Line.StopAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, FastString.Make("repeated")));
				}

				actions.Add(ActionPlans.Line.ClearLines(renderer));
			}

			// Returns an EmptyAction when nothing was added, for example with no wilds, no lines
			// and no batches after the first.
			return actions.Count > 0 ? new SequenceAction(actions) : (AbstractIntervalAction)new EmptyAction();
		}
	}
}
