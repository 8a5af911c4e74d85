/*
 * Builds the timed action plans that the reel engine runs for this slot game: the stop sequence of
 * an anticipated spin, and the line and symbol highlight animations with their sounds for free
 * spin, scatter and bonus wins. It inherits the regular wild builder and adds a list of bonus
 * icons. The win plans share one layout: an AnimationLinesData whose first item holds payline
 * shapes and whose later item holds symbol outlines and icons. Symbols are addressed by a flat
 * index, where index % reelCount is the reel and index / reelCount is the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using static ReelsEngine.BaseGame.ActionPlans.Line;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using static BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans;
using Spin = BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans.Spin;
using Sounds = ReelsEngine.BaseGame.ActionPlans.Sounds;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
	internal class PeterPanActionPlanBuilder : RegularWildActionPlanBuilder
	{
		public PeterPanActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
			FastString animationName, IReelAnimationActivator anticipatorActivator,
			IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator,
			List<int> wildIcons, List<int> scatterIcons, List<int> bonusIcons, IWildEnumerator wildEnumerator)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator,
				featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
			// Only BuildBonusLineAnimation reads this list, to choose which win positions get
			// outlined and animated.
			_bonusIcons = bonusIcons;
		}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels,
			IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
		{
			// The start-spin sound fades only after the whole anticipated stop sequence, including
			// its final wait on the last reel, has finished.
			return new SequenceAction(new List<AbstractIntervalAction>
			{
				AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
				Sounds.FadeStop(sounds.GetStartSpinSound())
			}, true);
		}

		/// <summary>
		/// Returns one sequence that stops each reel in turn after a delay. For each anticipation
		/// icon it counts the reels seen (collectedIcons) and the reels showing the icon
		/// (matchNumber). It accelerates the remaining reels once a win is one icon away, and
		/// cancels anticipation once a win can no longer be reached.
		/// </summary>
		public static AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels,
			IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators,
			IReelSoundModel sounds)
		{
			var matchNumber = new int[config.AnticipationIcons.Length];
			var collectedIcons = new int[config.AnticipationIcons.Length];
			var anticipating = new bool[config.AnticipationIcons.Length];

			var actions = new List<AbstractIntervalAction>();
			var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);
			// Declared before it is assigned so the handler can unsubscribe itself. On each
			// direction change it restarts that reel's stop sound, and it detaches after the last
			// reel.
			Action<int> playstop = null;
			playstop = reel =>
				           {
					           var sound = sounds.GetStopReelSound(reel);
					           if (sound != null)
					           {
						           sound.Stop();
						           sound.Play();
					           }
					           if (reel == engine.ReelConfig.ReelCount - 1)
					           {
						           engine.ReelDirectionChange -= playstop;
					           }
				           };
			// The handler is subscribed when the plan runs, not when it is built.
			actions.Add(new FuncAction(() => engine.ReelDirectionChange += playstop, true));
			for (var closureReel = 0; closureReel < viewReels.Count; closureReel++)
			{
				Action stopped = null;
				var closureReel1 = closureReel;
				// Remembered so the delay before this reel's stop can be replaced by a longer one
				// below.
				var prevacIndex = actions.Count;
				actions.Add(Delay(spinConfig.SpinStopDelay));

				actions.Add(new FuncAction(() => engine.Stop(closureReel1, viewReels[closureReel1]), true));
				// Actions inserted at this index run right after this reel's stop call, ahead of
				// any actions appended for this reel.
				var norFuncIndex = actions.Count;

				for (var anticipatorNum = 0; anticipatorNum < config.AnticipationIcons.Length; anticipatorNum++)
				{
					// Skips anticipators that were already cancelled, and reels that are not in
					// this anticipator's reel list.
					if (anticipating[anticipatorNum] ||
					    Array.IndexOf(config.AnticipationReels[anticipatorNum], closureReel) == -1)
						continue;
					int closureAnticipator = anticipatorNum;
					collectedIcons[closureAnticipator]++;
					// Uses the match count from earlier reels only. With MinIconsForWin 3, the
					// longer delay therefore starts on the reel after the one that made the second
					// match.
					if (matchNumber[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
					{
						actions[prevacIndex] = Delay(config.ContinueDurationAnticipating);
					}
					if (viewReels[closureReel].Contains(config.AnticipationIcons[anticipatorNum]) ||
					    (config.AdditionalAnticipationIcons != null &&
					     AnyContains(viewReels[closureReel],
						     config.AdditionalAnticipationIcons[anticipatorNum])))
					{
						matchNumber[closureAnticipator]++;

						// Exactly one icon short of a win: after this reel stops, play the
						// acceleration sound and change every later reel's velocity to
						// AnticipatedSpinSpeed over AcceleratedDuration.
						if (matchNumber[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
						{
							var list = new List<AbstractIntervalAction>
							{
								Spin.WaitForStopReel(engine, closureReel1),
								Sounds.Play(sounds.GetReelAccelerationSound()),
								new FuncAction(stopped ?? (
									() =>
									{
										for (var j = closureReel1 + 1; j < engine.ReelConfig.ReelCount; j++)
											engine.ChangeVelocity(j, velocity, config.AcceleratedDuration);
									}), false)
							};

							actions.Insert(norFuncIndex, new SequenceAction(list, true));
						}
						else
						{
							actions.Add(Spin.WaitForStopReel(engine, closureReel1));
						}

						var index = config.AnticipationIcons[anticipatorNum];

						// Position of the main anticipation icon; it is -1 when the reel matched
						// only through an additional icon.
						var pos = viewReels[closureReel].FindIndex(x => x == index);
						actions.Add(new ParallelAction(new FuncAction(() =>
						{
							anticipatorActivators.Start(
								new ReelActivatorParameters(closureReel1, pos, index, closureAnticipator));
						}, true),
							Sounds.Play(sounds.GetAnticipatorSound(closureReel1, closureAnticipator))));
					}
					else if (config.AnticipationReels[anticipatorNum].Length -
					         collectedIcons[closureAnticipator] +
					         matchNumber[closureAnticipator] <
					         config.MinIconsForWin[closureAnticipator])
					{
						// Reached when the win is out of reach even if every remaining listed reel
						// matched. For example, 5 reels listed, 4 collected and 1 match gives 5 -
						// 4 + 1 = 2, which is less than 3. With no match yet nothing was shown, so
						// only the flag is set.
						if (matchNumber[closureAnticipator] != 0)
						{
							actions.Add(Spin.WaitForStopReel(engine, closureReel1));
							actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
							var isLose = matchNumber[anticipatorNum] <
							             config.MinIconsForWin[closureAnticipator];
							// Collects every reel showing the anticipation icon or an additional
							// icon. The action then stops activators and anticipator sounds only
							// on those reels that are in this anticipator's reel list.
							var affectedReels = viewReels.Select((r, i) => new ReelIndexPair<List<int>, int>(r, i)).Where(
								r =>
									r.Reels.Contains(config.AnticipationIcons[anticipatorNum]) ||
									(config.AdditionalAnticipationIcons != null &&
									 AnyContains(r.Reels, config.AdditionalAnticipationIcons[anticipatorNum])
								    )).Select(r => r.Index).ToList();
							actions.Add(new FuncAction(() =>
							{
								foreach (var affectedReel in affectedReels)
								{
									if (Array.IndexOf(config.AnticipationReels[closureAnticipator], affectedReel) >= 0)
									{
										if (isLose)
										{
											anticipatorActivators.Stop(
												new ReelActivatorParameters(affectedReel, closureAnticipator, -1,
													closureAnticipator));
										}
										var sound = sounds.GetAnticipatorSound(affectedReel, closureAnticipator);
										if (sound != null)
										{
											sound.Stop();
										}
									}
								}
							}, true));
						}
						// Excludes this anticipator from every later reel.
						anticipating[anticipatorNum] = true;
					}
				}
			}
			// The acceleration sound stops only once the last reel has stopped.
			actions.Add(Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
			actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
			return new SequenceAction(actions, true);
		}

		/// <summary>
		/// False when icons is null or empty; otherwise true as soon as any cell of the reel is
		/// found in icons.
		/// </summary>
		static private bool AnyContains(List<int> reel, int[] icons)
		{
			if (icons == null || icons.Length == 0) return false;
			for (var i = 0; i < reel.Count; i++)
			{
				if (icons.Contains(reel[i]))
				{
					return true;
				}
			}
			return false;
		}

		public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<ReelsEngine.BaseGame.ReelNetAPI.Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config, IReelSoundModel sounds)
		{
			// With no win lines, the plan is only a pause of NoWinDelay.
			if (winLines.Count == 0)
				return Delay(config.NoWinDelay);
			var lines = new AnimationLinesData();
			var data = new AnimationLinesDataItem();
			// Line index 0 carries non-payline wins. Paylines are stored zero-based in the model,
			// hence LineIndex - 1.
			foreach (var winLine in winLines.Where(line => line.LineIndex != 0))
			{
				data.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
			}
			lines.Add(data);
			var actions = new List<AbstractIntervalAction>
			{
				Sounds.Play(sounds.GetWinSound()),
				ActionPlans.Line.StartLineAnimations(engine, lineRenderer, lines, animationName, config.BlinkDuration, config.BlinkIterations,
					WildIcons,
					WildEnumerator, viewReels, wildActivator)
			};
			return new SequenceAction(actions);
		}

		public override AbstractIntervalAction BuildScatterLineAnimation(List<ReelsEngine.BaseGame.ReelNetAPI.Line> winLines,
			List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
		{
			var lines = new AnimationLinesData();
			var data = new AnimationLinesDataItem();
			foreach (var winLine in winLines.Where(p => p.LineIndex != 0))
			{
				data.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
			}

			// Measured before the scatter item is added, so it reflects paylines only.
			var noWinLines = data.LinesBatch.Count == 0;
			lines.Add(data);
			data = new AnimationLinesDataItem();
			// Picks the first non-payline win whose first position holds a scatter icon. For
			// example, with reelCount 5, position 7 is reel 2, row 1.
			var scatter = winLines.FirstOrDefault(p => p.LineIndex == 0 &&
			                                           ScatterIcons.Contains(
				                                           viewReels[
					                                           p.IconsIndexes.First() % reelCount][
					                                           p.IconsIndexes.First() / reelCount]));
			if (scatter != null && scatter.IconsIndexes != null)
			{
				foreach (var indexIcon in scatter.IconsIndexes)
				{
					data.LinesBatch.Add(
						new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(indexIcon).Line));
					var reel = indexIcon % reelCount;
					var line = indexIcon / reelCount;
					var index = viewReels[reel][line];
					data.IconsBatch.Add(new IconIndex(reel, line, index, true));
				}
			}
			lines.Add(data);
			var actions = new List<AbstractIntervalAction>();
			// Without payline wins, the start-spin sound is stopped before the scatter animation
			// plays.
			if (noWinLines)
			{
				actions.Add(Sounds.Stop(sounds.GetStartSpinSound()));
			}
			actions.Add(new ParallelAction(
				StartLineAnimations(lineRenderer, lines, animationName, config.BlinkDuration,
					config.BlinkIterations),
				RegularWildActionPlans.Sounds.StartLineSound(engine, lines, animationName, config.BlinkDuration,
					config.BlinkIterations, sounds, WildIcons, false)
				));
			return new SequenceAction(actions);
		}

		/// <summary>
		/// Batch 0 is drawn with blinking lines. Each later batch starts the repeated animation on
		/// its animated icons, blinks for the longest animation length found for their drawables,
		/// then stops those animations. The lines are then cleared, and a pause of duration 1000
		/// ends the sequence.
		/// </summary>
		private AbstractIntervalAction StartLineAnimations(IReelsLinesObject renderer, AnimationLinesData animationData,
			FastString animation, float blinkDuration, int blinkIterations)
		{
			var blink = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
			var actions = new List<AbstractIntervalAction>();
			if (animationData[0].LinesBatch.Count > 0)
			{
				actions.Add(AddLinesToDraw(renderer, animationData[0].LinesBatch));
				actions.Add(blink);
			}
			for (var i = 1; i < animationData.Count; i++)
			{
				var duration = 0f;
				foreach (var icon in animationData[i].IconsBatch)
				{
					if (icon.IsAnimated)
					{
						// The duration comes from the icon model entry for the icon's drawable
						// index, looked up with 0 as the first argument. Icons without the named
						// action add nothing to it.
						var ic = engine.IconModel.Icon(0, icon.DrawableIndex, true);
						if (ic != null)
						{
							AbstractIntervalAction act;
							if (ic.Actions.TryGetValue(animation, out act))
							{
								if (act.Duration > duration)
								{
									duration = act.Duration;
								}
							}
						}
						actions.Add(StartAnimationOnIcon(engine, icon.Reel, icon.Line, FastString.Make("repeated")));
					}
				}
				actions.Add(AddLinesToDraw(renderer, animationData[i].LinesBatch));
				// If no icon had the named action, this batch is drawn without a blink.
				if (duration > 0)
				{
					actions.Add(new TimedAction(blink, duration));
				}
				foreach (var icon in animationData[i].IconsBatch)
				{
					actions.Add(StopAnimationOnIcon(engine, icon.Reel, icon.Line, FastString.Make("repeated")));
				}
			}
			actions.Add(ClearLines(renderer));
			if (actions.Count > 0)
			{
				actions.Add(new EmptyAction().WithDuration(1000));
				return new SequenceAction(actions);
			}
			return new EmptyAction();
		}

		public override AbstractIntervalAction BuildBonusLineAnimation(List<ReelsEngine.BaseGame.ReelNetAPI.Line> winLines, List<List<int>> viewReels,
			ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
		{
			var lines = new AnimationLinesData();
			var data = new AnimationLinesDataItem();
			var indexIcons = new List<int>();
			// Unlike the other win plans, icon positions from every win line are checked,
			// including line index 0.
			foreach (var winLine in winLines)
			{
				if (winLine.LineIndex != 0)
					data.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
				indexIcons.AddRange(winLine.IconsIndexes);
			}
			lines.Add(data);
			data = new AnimationLinesDataItem();
			foreach (var indexIcon in indexIcons)
			{
				var reel = indexIcon % reelCount;
				var line = indexIcon / reelCount;
				var index = viewReels[reel][line];
				if (_bonusIcons.Contains(index))
				{
					data.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(indexIcon).Line));
					data.IconsBatch.Add(new IconIndex(reel, line, index, true));
				}
			}
			// Icons with drawable index 0 take the first nonzero drawable index, so drawables 0,
			// 5, 0 all become 5. If every drawable is 0, nothing changes.
			var firstNonZeroIcon = data.IconsBatch.FirstOrDefault(i => i.DrawableIndex != 0);
			if (firstNonZeroIcon != null)
			{
				foreach (var icon in data.IconsBatch.Where(icon => icon.DrawableIndex == 0))
				{
					icon.DrawableIndex = firstNonZeroIcon.DrawableIndex;
				}
			}
			lines.Add(data);
			var actions = new List<AbstractIntervalAction>
			{
				new ParallelAction(
					ActionPlans.Line.StartLineAnimations(engine, lineRenderer, lines, animationName, config.BlinkDuration,
						config.BlinkIterations,
						WildIcons,
						WildEnumerator, viewReels, wildActivator),
					Sounds.StartLineSound(engine, lines, animationName, config.BlinkDuration, config.BlinkIterations,
						sounds,
						WildIcons,
						WildEnumerator, viewReels, wildActivator))
			};
			return new SequenceAction(actions);
		}

		protected override AbstractIntervalAction GetStartLineSoundAction(AnimationLinesData data, ISpinConfig config,
			IReelSoundModel sounds)
		{
			// Passes true as the last argument, where the scatter plan passes false.
			return RegularWildActionPlans.Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration,
				config.BlinkIterations,
				sounds, WildIcons, true);
		}
	}
}
