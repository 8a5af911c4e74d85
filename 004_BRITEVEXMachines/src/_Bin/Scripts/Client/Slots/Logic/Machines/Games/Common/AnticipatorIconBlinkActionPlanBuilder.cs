/*
 * Builds the action sequence that stops anticipated reels one at a time. For each anticipated reel
 * it plays anticipation effects and makes the icon at row _iconIndex blink. When one more landing
 * could complete a win, it accelerates the remaining reels. All blinking icons are reset at the
 * end. The stop sound is played through a ReelDirectionChange handler, which is removed again on
 * the next ReelStoped event after the plan finishes.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public class AnticipatorIconBlinkActionPlanBuilder: RegularWildActionPlanBuilder
	{
		private readonly int _iconIndex;

		public AnticipatorIconBlinkActionPlanBuilder(
			ReelEngine engine,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			FastString animationName,
			IReelAnimationActivator anticipatorActivator,
			IReelAnimationActivator wildActivator,
			IReelAnimationActivator featureActivator,
			List<int> wildIcons,
			List<int> scatterIcons,
			IWildEnumerator wildEnumerator,
			int iconIndex)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
			_iconIndex = iconIndex;
		}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(
			List<List<int>> viewReels,
			IAnticipationConfig config,
			ISpinConfig spinConfig,
			IReelSoundModel sounds)
		{
			// After the anticipated stop sequence, the start-spin sound is faded out.
			return new SequenceAction(new List<AbstractIntervalAction>
			{
				AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
				ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
			});
		}

		public AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds)
		{
			// These arrays are indexed per anticipator: reels visited so far, anticipation icons
			// landed, and a flag that stops further processing once the anticipator is resolved.
			var anticipatorCount = new int[config.AnticipationIcons.Length];
			var anticipatorWinCounters = new int[config.AnticipationIcons.Length];
			var anticipatorsAlreadyWin = new bool[config.AnticipationIcons.Length];
			var actions = new List<AbstractIntervalAction>();
			var velocity = new Vector2D(0f, config.AnticipatedSpinSpeed);
			var iconTwink = new List<SceneObject>(viewReels.Count);


			Action<int> playstop = reel =>
			{
				var cur = sounds.GetStopReelSound(reel);
				if (cur != null)
				{
					cur.Play();
				}
			};

			actions.Add(new FuncAction(() => engine.ReelDirectionChange += playstop));

			for (int reel = 0; reel < viewReels.Count; ++reel)
			{
				Action accelerateNextReels = null;
				int closureReel = reel;
				// idx marks this reel's pre-stop delay so that a later anticipator can lengthen
				// it.
				int idx = actions.Count;
				actions.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));
				actions.Add(
					new FuncAction(
						() => engine.Stop(closureReel, viewReels[closureReel])));

				// k is the position just after this reel's Stop action, where the acceleration
				// sequence is inserted.
				int k = actions.Count;
				for (int anticipator = 0; anticipator < config.AnticipationIcons.Length; anticipator++)
				{
					if (!anticipatorsAlreadyWin[anticipator]
						&& Array.IndexOf(config.AnticipationReels[anticipator], reel) != -1)
					{
						Action act = null;
						var closureAnticipator = anticipator;
						anticipatorCount[closureAnticipator]++;
						// The icon at row _iconIndex on this reel is collected for blinking when
						// its first component is a SceneObject.
						var twink = engine.IconModel.Icon(reel, _iconIndex);
						var twinkObject = twink.Components.All[0] as SceneObject;
						if (twinkObject != null)
						{
							iconTwink.Add(twinkObject);
						}

						// With two icons landed and MinIconsForWin 3, the delay before this reel
						// stops becomes ContinueDurationAnticipating, so the reel keeps spinning
						// while a win is still possible.
						if (anticipatorWinCounters[closureAnticipator]
							>= config.MinIconsForWin[closureAnticipator] - 1)
						{
							actions[idx] = ActionPlans.Delay(
								config.ContinueDurationAnticipating);
						}

						if (viewReels[reel].Contains(
							config.AnticipationIcons[anticipator]))
						{
							anticipatorWinCounters[closureAnticipator]++;
							int iconIndex = config.AnticipationIcons[anticipator];
							// Example: with AnticipationReels {0,2,4}, MinIconsForWin 3 and hits
							// on reels 0 and 2, the counter reaches 2 at reel 2. An acceleration
							// sequence is inserted there, which waits for reel 2, plays the
							// acceleration sound and speeds up reels 3 and 4.
							if (anticipatorWinCounters[closureAnticipator]
								== config.MinIconsForWin[closureAnticipator] - 1)
							{
								List<AbstractIntervalAction> abs = new List<AbstractIntervalAction>();
								abs.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
								abs.Add(ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()));
								if (accelerateNextReels == null)
								{
									// accelerateNextReels is created once per reel and shared by
									// every anticipator that triggers on that reel.
									accelerateNextReels = () =>
									{
										for (int nextReel = closureReel + 1; nextReel < engine.ReelConfig.ReelCount; nextReel++)
										{
											engine.ChangeVelocity
											      (nextReel,
											      velocity,
											      config.AcceleratedDuration);
										}
									};
								}

								abs.Add(new FuncAction(accelerateNextReels, false));
								actions.Insert(k, new SequenceAction(abs));
							}
							else
							{
								actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
							}

							actions.Add(new ParallelAction(
								new FuncAction(
									() => anticipatorActivators.Start
										  (new ReelActivatorParameters
											  (closureReel,
											  closureAnticipator,
											  -1,
											  closureAnticipator))),
								ActionPlans.Sounds.Play
									  (sounds.GetAnticipatorSound
										  (closureReel,
										  closureAnticipator))));
							if (twinkObject != null)
							{
								if (act == null)
								{
									act = () => twinkObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("twink")));
								}

								actions.Add(new FuncAction(act));
							}

							// This index is always found, because Contains has already confirmed
							// that the icon is on the reel.
							var iconPosition = viewReels[reel].FindIndex(x => x == iconIndex);
							actions.Add(new ParallelAction(new FuncAction(() => anticipatorActivators.Start
						                                      (new ReelActivatorParameters
							                                      (closureReel,
							                                      iconPosition,
							                                      iconIndex,
							                                      closureAnticipator))), ActionPlans.Sounds.Play
									 (sounds.GetAnticipatorSound
										 (closureReel,
										 closureAnticipator))));
						}
						else if (config.AnticipationReels[anticipator].Length - anticipatorCount[closureAnticipator]
							                                                                      + anticipatorWinCounters[
																								      closureAnticipator]
							     < config.MinIconsForWin[closureAnticipator])
						{
							// Stopping the activators and sounds is only needed when some
							// anticipation effects were started.
							if (anticipatorWinCounters[closureAnticipator] != 0)
							{
								var isLose = anticipatorWinCounters[anticipator]
								             < config.MinIconsForWin[closureAnticipator];
								actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
								actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
								actions.Add(new FuncAction(delegate ()
								{
									for (int j = 0;
										j < config.AnticipationReels[closureAnticipator].Length;
										j++)
									{
										if (isLose)
										{
											anticipatorActivators.Stop
												(new ReelActivatorParameters
													(config.
														AnticipationReels[closureAnticipator][
															j],
													closureAnticipator,
													-1,
													closureAnticipator));
										}

										var startSound = sounds.GetAnticipatorSound(config.AnticipationReels[closureAnticipator][j],
											closureAnticipator);
										if (startSound != null)
										{
											startSound.Stop();
										}
									}
								}, false));
							}

							anticipatorsAlreadyWin[anticipator] = true;
						}
					}
				}
			}

			// Waiting for the last reel lets the acceleration sound stop and the blinking icons
			// reset only after every reel has halted.
			actions.Add(ActionPlans.Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
			actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

			// Every collected icon is returned to its default state, whether or not it was told to
			// blink.
			foreach (var anticipatorIcon in iconTwink)
			{
				actions.Add(
					new FuncAction(
						() =>
							anticipatorIcon
								.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default"))))
				);
			}

			actions.Add(new FuncAction(
				() =>
				{
					Action<int> stop = null;
					// The handler removes itself and playstop on the next ReelStoped event after
					// this action runs, so the stop-sound subscription does not outlive the plan.
					stop = _ =>
					{
						engine.ReelStoped -= stop;
						engine.ReelDirectionChange -= playstop;
					};
					engine.ReelStoped += stop;
				}, false));
			return new SequenceAction(actions);
		}
	}
}
