/*
 * Builds the timed action sequence that stops the reels one by one after an anticipated spin, then
 * fades out the start-spin sound. The whole sequence is assembled up front as a flat list. Each
 * reel gets a delay and a stop call. Each anticipation group that covers the reel adds icon
 * twinkle, acceleration and anticipator actions, steered by per-group counters updated during the
 * build. A stop-sound handler is attached at the start and detached at the end, after twinkled
 * icons are reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.ReelsSceneObjects.Scene;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game22
{
	internal class XtravaganzaActionBlanBuilder : RegularWildActionPlanBuilder
	{
		public XtravaganzaActionBlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName,
			IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator,
			List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{

		}

		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
		{
			return new SequenceAction(new List<AbstractIntervalAction>
			{
				AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
				Sounds.FadeStop(sounds.GetStartSpinSound())
			});
		}

		private AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds)
		{
			// Per anticipation group, itemsInReel counts the group's reels handled so far,
			// itemsAccumulate counts those whose visible symbols contain the group's icon, and
			// anticipationReelIsStopped marks groups that can no longer reach a win.
			var itemsInReel = new int[config.AnticipationIcons.Length];
			var itemsAccumulate = new int[config.AnticipationIcons.Length];
			var anticipationReelIsStopped = new bool[config.AnticipationIcons.Length];
			var list = new List<AbstractIntervalAction>();
			Vector2D velocity = new Vector2D(0, config.AnticipatedSpinSpeed);
			Action<int> playstop = (reel) => {
				var sound = sounds.GetStopReelSound(reel);
				if (sound != null)
					sound.Play();
			};
			// Runs when the sequence starts, so each reel direction change plays that reel's stop
			// sound until the handler is removed at the end.
			list.Add(new FuncAction(() => {
				engine.ReelDirectionChange += playstop;
			}));
			var bonusls = new List<SceneObject>(viewReels.Count);
			for (int i = 0; i < viewReels.Count; i++)
			{
				Action playfor = null;
				var closureReel = i;
				// Index of this reel's pre-stop delay, kept so it can be swapped later; idStop
				// marks where this reel's follow-up actions begin, right after its stop call.
				var idAdd = list.Count;
				list.Add(Delay(spinConfig.SpinStopDelay));
				list.Add(new FuncAction(() =>
				{
					engine.Stop(closureReel, viewReels[closureReel]);
				}));
				var idStop = list.Count;
				for (int j = 0; j < config.AnticipationIcons.Length; j++)
				{
					if (!anticipationReelIsStopped[j] && Array.IndexOf(config.AnticipationReels[j], closureReel) != -1)
					{
						Action action2 = null;
						Action action3 = null;
						var closureAnticipator = j;
						itemsInReel[j]++;
						// The top-row, non-animated icon is fetched while the plan is built, not
						// when the action runs.
						var iconSceneObject = engine.IconModel.Icon(closureReel, 0, false).Components.All[0] as SceneObject;
						if (iconSceneObject != null)
						{
							bonusls.Add(iconSceneObject);
							list.Add(new FuncAction(() =>
							{
								iconSceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("twink")));
							}));
						}
						// Once the group already has MinIconsForWin - 1 hits, this reel waits
						// ContinueDurationAnticipating instead of SpinStopDelay; with
						// MinIconsForWin 3, every group reel after the second hit gets the longer
						// delay.
						if (itemsAccumulate[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
						{
							list[idAdd] = Delay(config.ContinueDurationAnticipating);
						}
						if (viewReels[closureReel].Contains(config.AnticipationIcons[j]))
						{

							itemsAccumulate[closureAnticipator]++;
							// One hit short of a win, the acceleration step is inserted right
							// after this reel's stop call: wait for the reel, play the
							// acceleration sound, and move every later reel to
							// AnticipatedSpinSpeed over AcceleratedDuration; with MinIconsForWin 3
							// this happens on the second hit.
							if (itemsAccumulate[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
							{
								list.Insert(idStop, new SequenceAction(new List<AbstractIntervalAction> {
									Spin.WaitForStopReel(engine, closureReel),
									Sounds.Play(sounds.GetReelAccelerationSound()),
									new FuncAction(
										playfor ?? (playfor = () => {
											for (int j2 = closureReel + 1; j2 < engine.ReelConfig.ReelCount; j2++)
												engine.ChangeVelocity(j2, velocity, config.AcceleratedDuration);
										}),
									false)}
								));
							}
							else
							{
								list.Add(Spin.WaitForStopReel(engine, closureReel));
							}
							list.Add(new ParallelAction(new FuncAction(
								action2 ?? (action2 =
								delegate
								{
									anticipatorActivators.Start(new ReelActivatorParameters(closureReel, closureAnticipator, -1, closureAnticipator));
								}), true
							   ),
										Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));
						}
						else
						{
							// Remaining group reels plus hits below MinIconsForWin means no win is
							// possible; for group reels {0, 2, 4}, MinIconsForWin 3 and no icon on
							// reel 0, this gives 3 - 1 + 0 = 2 < 3.
							if (config.AnticipationReels[j].Length - itemsInReel[j] + itemsAccumulate[closureAnticipator] < config.MinIconsForWin[closureAnticipator])
							{
								// Teardown is only queued if a hit already started anticipation;
								// either way the group is marked so later reels skip it.
								if (itemsAccumulate[closureAnticipator] != 0)
								{
									list.Add(Spin.WaitForStopReel(engine, closureReel));
									list.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
									var isLose = itemsAccumulate[j] < config.MinIconsForWin[closureAnticipator];
									list.Add(new FuncAction(() => {
										for (int l = 0; l < config.AnticipationReels[closureAnticipator].Length; l++)
										{
											if (isLose)
											{
												anticipatorActivators.Stop(new ReelActivatorParameters(config.AnticipationReels[closureAnticipator][l], closureAnticipator, -1, closureAnticipator));
											}
											var soundanticipator = sounds.GetAnticipatorSound(config.AnticipationReels[closureAnticipator][l], closureAnticipator);
											if (soundanticipator != null) soundanticipator.Stop();
										}
									}));
								}
								anticipationReelIsStopped[j] = true;
							}		
						}
					}
				}
			}
			// Waits for the last reel, then turns off the acceleration sound, returns twinkled
			// icons to their default state and detaches the stop-sound handler.
			list.Add(Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
			list.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
			foreach (var item in bonusls)
			{
				Action bonusAction = () => item.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
				list.Add(new FuncAction(bonusAction));
			}
			list.Add(new FuncAction(() => {
				engine.ReelDirectionChange -= playstop;
			}));
			return new SequenceAction(list);
		}
	}
}
