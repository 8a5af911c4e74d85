/*
 * Builds the timed action sequences for respins of this game. The start plan stops anticipations
 * on the reels about to spin, clears lines, shows a popup when some reels are held, starts the
 * looping spin sound and any extra bonus anticipation, then starts the free reels and waits until
 * they have all accelerated. The stop plan stops the free reels in order and counts, per
 * anticipator, how many of its reels have landed and how many show its icon. From those counts it
 * slows later reels and starts or cancels anticipation animations and sounds. A per-reel
 * stop-sound handler is attached when the stop plan runs and detached after the next reel stop
 * once it ends.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using static ReelsEngine.BaseGame.ActionPlans;
using static ReelsEngine.BaseGame.ActionPlans.Line;
using static ReelsEngine.BaseGame.ActionPlans.Spin;
using static ReelsEngine.BaseGame.ActionPlans.Sounds;

namespace BRITEVEX.Machines.Slots.Games.Game296
{
	/// <summary>
	/// Composite of a background activator and an animation activator; StartAnim reaches only the
	/// animation one, which is how extra bonus anticipations are started.
	/// </summary>
	internal class SoaringSpinsReelAnimationActivator : CompositeReelAnimationActivator
	{
		private readonly IReelAnimationActivator _animActivator;

		public SoaringSpinsReelAnimationActivator(IReelAnimationActivator bgActivator, IReelAnimationActivator animActivator) : base(new[] { bgActivator, animActivator })
		{
			_animActivator = animActivator;
		}

		internal void StartAnim(IReelActivatorParameters parameters)
		{
			_animActivator.Start(parameters);
		}
	}

	internal class SoaringSpinsActionPlanBuilder : RegularWildActionPlanBuilder
	{
		private readonly SceneObject _respinPopup;

		public SoaringSpinsActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, SceneObject respinPopup) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
			_respinPopup = respinPopup;
		}

		/// <summary>
		/// Excluded reels are the held ones; the list is turned into an array once because several
		/// steps read it, and the popup plays only when at least one reel is held.
		/// </summary>
		internal AbstractIntervalAction BuildStartBonusRespinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig, IEnumerable<int> excludedReels)
		{
			var excludedReelsArray = excludedReels.ToArray();
			var action = new SeriesAction(BuildStopAnticipationAnimations(anticipatorConfig, excludedReelsArray), ClearLines(lineRenderer), excludedReelsArray.Length > 0 ? BuildPopupAnimation() : new EmptyAction(), PlayLooping(sounds.GetStartSpinSound()), CreateAdditionalAnticipatedAction(anticipatorConfig, excludedReelsArray), StartBonusRespin(engine, config.SpinStartDelay, new Vector2D(0f, config.SpinSpeed), config.AccelerationDuration, excludedReelsArray));

			return action;
		}

		/// <summary>
		/// Returns an empty action when nothing is held, when no anticipator watches icon 0, or
		/// when the activator is not the composite type above.
		/// </summary>
		private AbstractIntervalAction CreateAdditionalAnticipatedAction(IAnticipationConfig anticipatorConfig, int[] reels)
		{
			AbstractIntervalAction anticipatedAction = new EmptyAction();
			if (reels.Length <= 0)
			{
				return anticipatedAction;
			}

			var bonusIconConfigIndex = System.Array.IndexOf(anticipatorConfig.AnticipationIcons, 0);
			if (bonusIconConfigIndex <= -1)
			{
				return anticipatedAction;
			}

			// Reels of the icon-0 anticipator that are not held, e.g. anticipation reels {0,2,4}
			// with reel 2 held gives reels 0 and 4.
			var additionalAnticipatedReels = anticipatorConfig.AnticipationReels[bonusIconConfigIndex].Except(reels).ToArray();

			if (anticipatorActivator is SoaringSpinsReelAnimationActivator { } animationActivator)
			{
				anticipatedAction = new FuncAction(() =>
				{
					foreach (var animatedReel in additionalAnticipatedReels)
					{
						animationActivator.StartAnim(new ReelActivatorParameters(animatedReel, -1, -1, bonusIconConfigIndex));
					}
				}, true);
			}

			return anticipatedAction;
		}

		/// <summary>
		/// Runs at execution time: for every reel that will spin, it stops each anticipator whose
		/// reel list contains that reel, so held reels keep their anticipations.
		/// </summary>
		private AbstractIntervalAction BuildStopAnticipationAnimations(IAnticipationConfig config, IEnumerable<int> excludedReels)
		{
			return new FuncAction(() =>
			{
				if (anticipatorActivator == null)
				{
					return;
				}
				var excludedReelsArray = excludedReels.ToArray();
				for (var reel = 0; reel < engine.ReelConfig.ReelCount; reel++)
				{
					if (excludedReelsArray.Contains(reel))
					{
						continue;
					}

					for (var r = 0; r < config.AnticipationIcons.Length; r++)
					{
						if (System.Array.IndexOf(config.AnticipationReels[r], reel) == -1)
						{
							continue;
						}

						// The anticipator index is also passed as the second argument, as in the
						// stop call inside the lose handling of the stop plan.
						anticipatorActivator.Stop(new ReelActivatorParameters(reel, r, -1, r));
					}
				}
			}, true);
		}

		private AbstractIntervalAction BuildPopupAnimation()
		{
			// The duration is read while the plan is built, so the hide event is posted once the
			// show state's enter action would have finished.
			var duration = _respinPopup.StateMachine.FindStateById("show").EnterAction.Duration;

			return new SeriesAction(
				new FuncAction(() => _respinPopup.PostStateMachineEvent("show"), true),
				Delay(duration),
				new FuncAction(() => _respinPopup.PostStateMachineEvent("hide"), true))
			;
		}

		/// <summary>
		/// Fades out the spin sound that the start plan set looping, after every reel has stopped.
		/// </summary>
		internal AbstractIntervalAction BuildStopBonusRespinPlan(List<Line> winLines, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds, int respinCount, IEnumerable<int> excludedReels)
		{
			var actions = new List<AbstractIntervalAction>()
			{
				StopBonusRespin(engine, viewReels, config, spinConfig, anticipatorActivator, sounds, respinCount, excludedReels),
				FadeStop(sounds.GetStartSpinSound()),
			};

			return new SequenceAction(actions, true);
		}

		/// <summary>
		/// Reels are started one after another, while a wait of infinite duration holds the
		/// parallel action open until every started reel has raised ReelAccelerated.
		/// </summary>
		private AbstractIntervalAction StartBonusRespin(ReelEngine reelEngine, int delay, Vector2D velocity, int accelerationTime, IEnumerable<int> excludedReels)
		{
			var excludedReelsArray = excludedReels.ToArray();
			var reels = Enumerable.Range(0, reelEngine.ReelConfig.ReelCount).Except(excludedReelsArray).ToList();

			var reelAction = ReelAction(reels, delay, reel => reelEngine.Start(reel, velocity, accelerationTime));

			var wait = new EmptyAction { Duration = float.NegativeInfinity };

			// Bitmask of reels still accelerating: with 5 reels it starts at 0b11111, and holding
			// reels 1 and 3 leaves 0b10101.
			var reelAccelerateMask = (1 << reelEngine.ReelConfig.ReelCount) - 1;
			reelAccelerateMask = excludedReelsArray.Aggregate(reelAccelerateMask, (current, reel) => current & ~(1 << reel));
			System.Action<int> onReelAccelerated = null;
			// Each accelerated reel clears its bit; at zero the wait ends and the handler removes
			// itself. It is subscribed while the plan is built, not when it runs.
			onReelAccelerated = reel =>
			{
				reelAccelerateMask &= ~(1 << reel);
				if (reelAccelerateMask != 0)
				{
					return;
				}

				wait.End();
				reelEngine.ReelAccelerated -= onReelAccelerated;
			};

			reelEngine.ReelAccelerated += onReelAccelerated;

			var action = new ParallelAction(
				wait,
				reelAction);

			return action;
		}

		private AbstractIntervalAction ReelAction(IEnumerable<int> reels, int reelsDelay, System.Action<int> reelsNumberChange)
		{
			var actions = new List<AbstractIntervalAction>();

			foreach (var reel in reels)
			{
				// Each reel gets an action built from the shared delay and the reel number, whose
				// ValueChange raises the callback; the sequence runs them in reel order.
				var reelAction = new DiscreteAction<int>().WithParameters(reelsDelay, reel);
				reelAction.ValueChange += reelsNumberChange;

				actions.Add(reelAction);
			}

			return new SequenceAction(actions);
		}

		/// <summary>
		/// anticipated counts the reels in each anticipator's list handled so far (held reels
		/// first), spotInGroup counts those showing its icon, and cancelAnticipation marks
		/// anticipators that can no longer reach MinIconsForWin.
		/// </summary>
		private AbstractIntervalAction StopBonusRespin(ReelEngine reelEngine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds, int respinCount, IEnumerable<int> excludedReels)
		{
			var excludedReelsArray = excludedReels.ToArray();
			var anticipated = new int[config.AnticipationIcons.Length];
			var spotInGroup = new int[config.AnticipationIcons.Length];
			var cancelAnticipation = new bool[config.AnticipationIcons.Length];
			var actions = new List<AbstractIntervalAction>();
			var reels = Enumerable.Range(0, reelEngine.ReelConfig.ReelCount).Except(excludedReelsArray).ToList();

			var hasDangerBonuses = HighlightBonus(viewReels, config);
			
			if (excludedReelsArray.Length > 0)
			{
				for (var anticipator = 0; anticipator < config.AnticipationIcons.Length; anticipator++)
				{
					var icon = config.AnticipationIcons[anticipator];
					foreach (var reel in excludedReelsArray)
					{
						if (config.AnticipationReels[anticipator].Contains(reel))
						{
							anticipated[anticipator]++;
							if (viewReels[reel].Contains(icon))
							{
								spotInGroup[anticipator]++;
							}
						}
					}

					// Reels left to land plus icons already seen must reach the minimum. With 5
					// listed reels, a minimum of 3 and 3 held reels showing none of the icon,
					// 5-3+0=2<3 cancels it. Icon 0 is never cancelled here.
					if (config.AnticipationReels[anticipator].Length - anticipated[anticipator] + spotInGroup[anticipator] < config.MinIconsForWin[anticipator] && icon != 0)
					{
						cancelAnticipation[anticipator] = true;
					}
				}
			}

			// Plays each reel's stop sound on ReelDirectionChange; a missing sound is skipped.
			var playstop = new System.Action<int>((reel) =>
			{
				var sound = sounds.GetStopReelSound(reel);
				if (sound == null)
				{
					return;
				}
				sound.Play();
			});

			actions.Add(new FuncAction(() => {
				reelEngine.ReelDirectionChange += playstop;
			}, true));

			var deferredActions = new List<AbstractIntervalAction>();
			
			foreach (var closureReel in reels)
			{
				// Keeps the index of this reel's delay so it can be swapped for the longer
				// anticipation delay; insertPosition puts a slow-down right after this reel's stop
				// call.
				var closureAnticipated = actions.Count;
				actions.Add(Delay(spinConfig.SpinStopDelay));
				actions.Add(new FuncAction(() => reelEngine.Stop(closureReel, viewReels[closureReel]), true));
				var insertPosition = actions.Count;

				for (var anticipator = 0; anticipator < config.AnticipationIcons.Length; anticipator++)
				{
					var closureAnticipator = anticipator;
					var anticipationReels = config.AnticipationReels[closureAnticipator];
					if (cancelAnticipation[closureAnticipator] || System.Array.IndexOf(anticipationReels, closureReel) == -1)
					{
						continue;
					}

					anticipated[closureAnticipator]++;

					var anticipatedIcon = config.AnticipationIcons[closureAnticipator];
					var minIconsForWin = config.MinIconsForWin[closureAnticipator];
					var currentAnticipated = anticipated[closureAnticipator];
					var currentSpotInGroup = spotInGroup[closureAnticipator];

					// Already one icon short of the minimum before this reel lands, so the reel
					// waits ContinueDurationAnticipating instead of the normal stop delay.
					if (currentSpotInGroup >= minIconsForWin - 1)
					{
						actions[closureAnticipated] = Delay(config.ContinueDurationAnticipating);
					}

					if (viewReels[closureReel].Contains(anticipatedIcon))
					{
						currentSpotInGroup += 1;
						spotInGroup[closureAnticipator] = currentSpotInGroup;

						// Landing the icon that leaves one more needed (the second icon when the
						// minimum is 3) waits for this reel, plays the acceleration sound and
						// slows every later reel.
						if (currentSpotInGroup == minIconsForWin - 1)
						{
							var slowerActions = new List<AbstractIntervalAction>
							{
								WaitForStopReel(reelEngine, closureReel),
								Play(sounds.GetReelAccelerationSound()),
								GetChangeVelocityAction(reelEngine, config, closureReel)
							};

							actions.Insert(insertPosition, new SequenceAction(slowerActions, true));

						}
						else
						{
							actions.Add(WaitForStopReel(reelEngine, closureReel));
						}

						// Icon-0 anticipations animate only when HighlightBonus reports icon 0 on
						// a reel other than the last one in its list.
						if (anticipatedIcon != 0 || (anticipatedIcon == 0 && hasDangerBonuses))
						{
							var iconPosition = viewReels[closureReel].FindIndex(x => x == anticipatedIcon);
							actions.Add(new ParallelAction(
								new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, iconPosition, anticipatedIcon, closureAnticipator)), true),
								Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))
							));
						}
					}
					else if (anticipationReels.Length - currentAnticipated + currentSpotInGroup < minIconsForWin)
					{
						// This reel missed and the remaining reels cannot reach the minimum;
						// cleanup is built only if some icons had landed.
						if (currentSpotInGroup != 0)
						{
							actions.Add(WaitForStopReel(reelEngine, closureReel));
							actions.Add(Stop(sounds.GetReelAccelerationSound()));
							var isLose = currentSpotInGroup < minIconsForWin;
							// Reels showing the icon, plus for icon 0 with held reels the free
							// reels of its list; the deferred action touches only those in the
							// anticipator's list.
							var affectedReels = viewReels.Select((r, i) => new {Reels = r, Index = i}).Where(r => r.Reels.Contains(anticipatedIcon)).Select(r => r.Index).ToList();
							if (anticipatedIcon == 0 && excludedReelsArray.Length > 0)
							{
								affectedReels.AddRange(anticipationReels.Except(excludedReelsArray));
							}

							var deferred = new FuncAction(() =>
							{
								foreach (var reel in affectedReels)
								{
									if (System.Array.IndexOf(anticipationReels, reel) >= 0)
									{
										if (isLose)
										{
											anticipatorActivators.Stop(new ReelActivatorParameters(reel, closureAnticipator, -1, closureAnticipator));
										}
										var soundInstance = sounds.GetAnticipatorSound(reel, closureAnticipator);
										soundInstance?.Stop();
									}
								}
							}, true);

							// Non-bonus cleanup runs right away; icon-0 cleanup is collected and
							// appended only when respinCount is 0.
							if (anticipatedIcon != 0)
							{
								actions.Add(deferred);
							}
							else
							{
								deferredActions.Add(deferred);
							}
						}

						// Non-bonus anticipators are cancelled so later reels skip them, while
						// icon 0 keeps being evaluated.
						if (anticipatedIcon != 0)
						{
							cancelAnticipation[closureAnticipator] = true;
						}
					}
				}
			}

			// reels must not be empty here, since Last throws on an empty list.
			actions.Add(WaitForStopReel(reelEngine, reels.Last()));
			actions.Add(Stop(sounds.GetReelAccelerationSound()));

			if (respinCount == 0)
			{
				actions.AddRange(deferredActions);
			}

			// Last step: a one-shot handler that, on the next ReelStoped, removes itself and the
			// stop-sound handler.
			actions.Add(new FuncAction(() =>
			{
				System.Action<int> stop = null;
				stop = _ =>
				{
					reelEngine.ReelStoped -= stop;
					reelEngine.ReelDirectionChange -= playstop;
				};
				reelEngine.ReelStoped += stop;

			}, true));

			var action = new SequenceAction(actions, true);
			return action;
		}

		/// <summary>
		/// False when no anticipator watches icon 0, no view reel shows it, or the only such reel
		/// is the highest in that anticipator's list, e.g. list {0,2,4} with only reel 4.
		/// </summary>
		private bool HighlightBonus(IReadOnlyList<List<int>> viewReels, IAnticipationConfig config)
		{
			var indexOf = System.Array.IndexOf(config.AnticipationIcons, 0);
			if (indexOf <= -1)
			{
				return false;
			}

			var reels = new List<int>();
			for (var i = 0; i < viewReels.Count; i++)
			{
				if (viewReels[i].Contains(0))
				{
					reels.Add(i);
				}
			}

			if (reels.Count == 0 || (reels.Count == 1 && reels[0] == config.AnticipationReels[indexOf].Max()))
			{
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Returns an empty action for null or no win lines; LineIndex 0 is skipped and other
		/// indices are shifted down by one, all in one batch between playing and stopping the win
		/// sound.
		/// </summary>
		protected AbstractIntervalAction BuildAllLinesBlinkAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
		{
			if (winLines == null || winLines.Count == 0)
			{
				return new EmptyAction();
			}

			var animationData = new AnimationLinesData();
			var dataItem = new AnimationLinesDataItem();
			foreach (var line in winLines.Where(line => line.LineIndex != 0))
			{
				dataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
			}

			animationData.Add(dataItem);

			var actions = new List<AbstractIntervalAction>()
			{
				Play(sounds.GetWinSound()),
				StartLineAnimations(engine, lineRenderer, animationData, animationName, config.BlinkDuration, blinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
				Stop(sounds.GetWinSound()),
			};
			
			return new SequenceAction(actions);
		}

		/// <summary>
		/// Changes velocity for every reel numbered above the given one, whether held or not.
		/// </summary>
		private FuncAction GetChangeVelocityAction(ReelEngine reelEngine, IAnticipationConfig config, int closureReel)
		{
			var velocity = new Vector2D(0f, config.AnticipatedSpinSpeed);

			return new FuncAction(() =>
			{
				for (var reel = closureReel + 1; reel < reelEngine.ReelConfig.ReelCount; reel++)
				{
					reelEngine.ChangeVelocity(reel, velocity, config.AcceleratedDuration);
				}
			}, false);
		}
	}
}
