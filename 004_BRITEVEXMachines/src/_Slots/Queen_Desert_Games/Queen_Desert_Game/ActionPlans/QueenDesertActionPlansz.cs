/*
 * Builds the action sequences for starting and stopping the reels. SpinStart launches every reel
 * with its configured direction and speed, and it keeps running until each reel has reported
 * ReelAccelerated. AnticipationSpinStop returns one SequenceAction that stops the reels in order.
 * For each anticipation icon, it speeds up the later reels and starts anticipation effects once
 * one icon short of a win, and stops those effects once a win can no longer happen. A
 * ReelDirectionChange handler plays each reel's stop sound and is removed after SlotsStoped fires.
 */
using System;
using System.Collections.Generic;

using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Games.Game277
{
    public static class QueenDesertActionPlans
    {
        public static class Spin
        	{

			private static AbstractIntervalAction WaitForAccelerateReels (ReelEngine engine, ISpinConfig config)
			{
				AbstractIntervalAction accelerate = ReelsEngine.BaseGame.ActionPlans.Spin.ReelAction (engine.ReelConfig.ReelCount, (float)config.SpinStartDelay, reel => engine.Start (reel, GetReelVelocity (reel, config.Directions, config.SpinSpeed), config.AccelerationDuration));
				var wait = new EmptyAction ();
				// With infinite duration, the wait ends only through End, called once every reel
				// has accelerated.
				wait.Duration = float.NegativeInfinity;
				// One bit per reel: five reels give 0b11111 = 31.
				int reelAccelerateMask = (1 << engine.ReelConfig.ReelCount) - 1;
				Action<int> OnReelAccelerated = null;
				OnReelAccelerated = reel => {
					// Once every bit is cleared, the handler ends the wait and unsubscribes
					// itself, so it serves a single spin.
					reelAccelerateMask &= ~(1 << reel);
					if (reelAccelerateMask == 0) {
						wait.End ();
						engine.ReelAccelerated -= OnReelAccelerated;
					}
				};
				engine.ReelAccelerated += OnReelAccelerated;
				return new ParallelAction (wait, accelerate);
			}


			private static Vector2D GetReelVelocity (int reel, IList<int> directions, int spinSpeed)
			{
				return new Vector2D (0, directions [reel] * spinSpeed);
			}


			public static AbstractIntervalAction SpinStart (ReelEngine engine, ISpinConfig config)
			{
				return WaitForAccelerateReels (engine, config);
			}


			/// <summary>
			/// Steps are appended in order. The saved indexes stopActions and afterStopActions let
			/// later anticipator logic replace a reel's pre-stop delay or insert steps right after
			/// its stop command.
			/// </summary>
			public static AbstractIntervalAction AnticipationSpinStop (ReelEngine engine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds, IGameConfig gameConfig, bool isFreesins)
			{

				int[] icons = new int[config.AnticipationIcons.Length];
				int[] iconsCount = new int[config.AnticipationIcons.Length];
				bool[] hasLose = new bool[config.AnticipationIcons.Length];


				List<AbstractIntervalAction> retValue = new List<AbstractIntervalAction> ();

				IReelSoundModel queenSounds = sounds;
				Action<int> playstop = (reel) => {
					var stopSnd = queenSounds.GetStopReelSound (reel);
					if (stopSnd != null) {
						stopSnd.Play ();
					}
				};

				retValue.Add (new FuncAction (() => engine.ReelDirectionChange += playstop, true));

				for (int reel = 0; reel < viewReels.Count; reel++) {
					int closureReel = reel;
					Action speedPerform = null;

					int stopActions = retValue.Count;
					retValue.Add (ReelsEngine.BaseGame.ActionPlans.Delay (spinConfig.SpinStopDelay));
					retValue.Add (new FuncAction (() => engine.Stop (closureReel, viewReels [closureReel]), true));
					int afterStopActions = retValue.Count;
					for (int anticipator = 0; anticipator < config.AnticipationIcons.Length; anticipator++) {

						// Skips anticipators already ruled out and reels that the anticipator does
						// not watch.
						if (hasLose [anticipator] || Array.IndexOf (config.AnticipationReels [anticipator], reel) == -1) {
							continue;
						}

						icons [anticipator]++;
						int closureAnticipator = anticipator;

						// Counts only earlier reels. With MinIconsForWin 3 and two icons already
						// found, this reel's pre-stop delay becomes ContinueDurationAnticipating.
						if (iconsCount [closureAnticipator] >= config.MinIconsForWin [closureAnticipator] - 1) {
							retValue [stopActions] = ReelsEngine.BaseGame.ActionPlans.Delay (
								config.ContinueDurationAnticipating);
						}

						if (viewReels [reel].Contains (config.AnticipationIcons [anticipator])) {
							iconsCount [closureAnticipator]++;
							// Reaching one icon short of a win (the second of 3) triggers a setup:
							// wait for this reel, play the acceleration sound, then speed up every
							// later reel. The speedPerform delegate is shared by all anticipators
							// on this reel.
							if (iconsCount [closureAnticipator] == config.MinIconsForWin [closureAnticipator] - 1) {
								List<AbstractIntervalAction> setup = new List<AbstractIntervalAction>();
								setup.Add(ReelsEngine.BaseGame.ActionPlans.Spin.WaitForStopReel(engine, closureReel));
								setup.Add(ReelsEngine.BaseGame.ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()));
								if (speedPerform == null) {
									speedPerform = () => {
										for (int r = closureReel + 1; r < engine.ReelConfig.ReelCount; r++) {
											engine.ChangeVelocity (r, GetReelVelocity (r, isFreesins ? gameConfig.FreeSpinConfig.Directions : 
												gameConfig.RegularSpinConfig.Directions, config.AnticipatedSpinSpeed), config.AcceleratedDuration);
										}
									};
								}
								setup.Add(new FuncAction(speedPerform, false));

								// Inserted at afterStopActions, so it runs right after this reel's
								// stop command and ahead of steps added later for the same reel.
								retValue.Insert(afterStopActions, new SequenceAction(setup, true));
							}
							else {
								retValue.Add (ReelsEngine.BaseGame.ActionPlans.Spin.WaitForStopReel (engine, closureReel));
							}
							retValue.Add(new ParallelAction(
								new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, closureAnticipator, -1, closureAnticipator)), true),
								ReelsEngine.BaseGame.ActionPlans.Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));
						}
						else if (config.AnticipationReels [anticipator].Length - icons [anticipator] + iconsCount [closureAnticipator] < config.MinIconsForWin [closureAnticipator]) {
							// The win is now impossible: for example, 5 watched reels with 4 seen
							// and 1 found give 5 - 4 + 1 = 2 < 3. Effects are stopped only if an
							// icon was found, and hasLose then excludes this anticipator from
							// later reels.
							if (iconsCount [closureAnticipator] != 0) {

								retValue.Add (ReelsEngine.BaseGame.ActionPlans.Spin.WaitForStopReel (engine, closureReel));
								retValue.Add (ReelsEngine.BaseGame.ActionPlans.Sounds.Stop (sounds.GetReelAccelerationSound ()));

								// The value is fixed when the plan is built, not when the action
								// runs.
								bool isLose = iconsCount [anticipator] < config.MinIconsForWin [closureAnticipator];
								retValue.Add (new FuncAction (() => {

									for (int r = 0; r < config.AnticipationReels [closureAnticipator].Length; r++) {
										if (isLose) {
											anticipatorActivators.Stop (new ReelActivatorParameters (config.AnticipationReels [closureAnticipator] [r], closureAnticipator, -1, closureAnticipator));
										}
										var anSnd = sounds.GetAnticipatorSound (r, closureAnticipator);
										if (anSnd != null) {
											anSnd.Stop();
										}
									}
								}, true));
							}
							hasLose [anticipator] = true;
						}
					}					

				}

				// Stops the acceleration sound after the last reel stops, whichever anticipator
				// started it.
				retValue.Add (ReelsEngine.BaseGame.ActionPlans.Spin.WaitForStopReel (engine, engine.ReelConfig.ReelCount - 1));
				retValue.Add (ReelsEngine.BaseGame.ActionPlans.Sounds.Stop (sounds.GetReelAccelerationSound ()));

				var removeHandler = new Action(() => {
						engine.ReelDirectionChange -= playstop;
				});
				// The stop-sound handler stays attached until the next SlotsStoped event. A
				// one-shot handler then removes it and unsubscribes itself.
				retValue.Add (new FuncAction (() => { 
					engine.ReelStoped -= playstop;
					Action onSlotsStoped = null;
					onSlotsStoped = () => {
						removeHandler();
						engine.SlotsStoped -= onSlotsStoped; 
					};
					engine.SlotsStoped += onSlotsStoped;
				}, true));

				return new SequenceAction(retValue, true);
			}
		}
	}
}
