/*
 * Builds the plan that starts a spin: stop anticipator animations, clear drawn lines, start the
 * looping spin sound, then start the reels. The reel step pairs an action that starts each reel
 * with an open-ended wait. The wait is ended only by a ReelAccelerated handler once every reel has
 * reported acceleration, so the step stays open until all reels are up to speed.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using static ReelsEngine.BaseGame.ActionPlans;
using BRITEVEX.Gaming.Commands;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Scene.Ext;
using ReelsEngine.Common;
using System.Collections.Generic;
using System;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.WildsBox;
using ReelsEngine.BaseGame.StateMachine.Actions;
using ReelsEngine.Common.Animation;
using ReelsEngine.Commands;
using ReelsEngine.ReelsSceneObjects.AnimationStates.Lines;
using ReelsEngine.Lines.ModelStates;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
	internal class SpinUpActionPlanBuilder : BaseActionPlanBuilder
	{
		public SpinUpActionPlanBuilder (ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator) : base (engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
		}

		/// <summary>
		/// The steps run in this order inside a SequenceAction, so lines are cleared and the sound
		/// is looping before any reel starts.
		/// </summary>
		public override AbstractIntervalAction BuildStartSpinPlan (ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
		{
			return new SequenceAction (
				BuildStopAnticipatorAnimations (anticipatorConfig),
				Line.ClearLines (lineRenderer),
				Sounds.PlayLooping (sounds.GetStartSpinSound ()),
				SpinActionPlans.SpinStart (engine, config)
			);
		}

		public static class SpinActionPlans
		{
			private static AbstractIntervalAction WaitForAccelerateReels (ReelEngine engine, ISpinConfig config)
			{
				// Each reel is started with its own velocity and the configured acceleration time,
				// and the configured start delay is passed to the action.
				var reels = Spin.ReelAction (engine.ReelConfig.ReelCount, config.SpinStartDelay, reel => {
					engine.Start (reel, GetReelVelocity (reel, config.Directions, config.SpinSpeed), (float)config.AccelerationDuration);
				});
				// This action has no finite duration; the handler below closes it with End().
				AbstractIntervalAction wait = new EmptyAction { Duration = float.NegativeInfinity };
				// One bit per reel; with 5 reels this is (1 << 5) - 1 = 31, binary 11111. The
				// handler clears a reel's bit, so a repeated report for the same reel changes
				// nothing.
				int reelAccelerateMask = (1 << engine.ReelConfig.ReelCount) - 1;
				// The handler is declared first and assigned afterwards so the lambda can refer to
				// itself when it unsubscribes.
				Action<int> OnReelAccelerated = null;
				OnReelAccelerated = reel => {
					reelAccelerateMask &= ~(1 << reel);
					if (reelAccelerateMask == 0) {
						wait.End ();
						// Unsubscribing here stops a later spin's acceleration events from
						// reaching this plan's mask and wait.
						engine.ReelAccelerated -= OnReelAccelerated;
					}
				};
				// The subscription happens when the plan is built, not when the plan starts
				// running.
				engine.ReelAccelerated += OnReelAccelerated;

				return new ParallelAction (wait, reels);
			}

			/// <summary>
			/// Motion is vertical only. For example, direction -1 and speed 20 give (0, -20).
			/// </summary>
			private static Vector2D GetReelVelocity (int reel, IList<int> directions, int spinSpeed)
			{
				return new Vector2D (0, directions[reel] * spinSpeed);
			}

			public static AbstractIntervalAction SpinStart (ReelEngine engine, ISpinConfig config)
			{
				return WaitForAccelerateReels (engine, config);
			}
		}
	}
}
