/*
 * Builds the anticipated reel-stop plan as one flat list of actions computed in advance from
 * viewReels. Reels stop one at a time after a delay. For each anticipation icon whose reel list
 * contains the current reel, the top icon of that reel is made to blink. A reel's delay is
 * lengthened once landed icons reach one fewer than the win count, and the first time that happens
 * the later reels are accelerated. When a win becomes impossible, anticipators and their sounds
 * are stopped. At the end the blinking icons are reset and the stop-sound handler is detached.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using System;
using System.Collections.Generic;
using static ReelsEngine.BaseGame.ActionPlans;

namespace BRITEVEX.Machines.Slots.Games.Common
{
  internal class BonusBlinkActionBlanBuilder : RegularWildActionPlanBuilder
  {
    public BonusBlinkActionBlanBuilder(ReelEngine engine, ReelsEngine.Lines.ILineModel lineModel, ReelsEngine.ReelsSceneObjects.IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
    {
    }

    public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
    {
      // The start-spin sound fades out only after the whole stop plan has finished.
      return new SequenceAction(
        AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
        Sounds.FadeStop(sounds.GetStartSpinSound())
      );
    }

    public static AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds)
    {
      // These counters are per anticipation icon: reels from its list visited so far, reels where
      // it actually landed, and whether it has been ruled out, in which case later reels skip it.
      int[] anticipatorsIconsCounter = new int[config.AnticipationIcons.Length];
      int[] anticipatorsCounter = new int[config.AnticipationIcons.Length];
      bool[] wasAnticipated = new bool[config.AnticipationIcons.Length];

      var actions = new List<AbstractIntervalAction>();
      var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);

      // Subscribed to ReelDirectionChange for the length of the plan and removed at the end, so
      // each stop sound is tied to this spin only.
      Action<int> playstop = (int reel) =>
      {
        var stopSound = sounds.GetStopReelSound(reel);
        if (stopSound != null)
        {
          stopSound.Play();
        }
      };

      actions.Add(new FuncAction(() =>
      {
        engine.ReelDirectionChange += playstop;
      }));

      var animationObject = new List<SceneObject>(viewReels.Count);

      for (int reel = 0; reel < viewReels.Count; reel++)
      {
        var closureReel = reel;
        // Remembers where this reel's delay sits so that it can be replaced with a longer delay
        // below.
        var index = actions.Count;
        actions.Add(Delay(spinConfig.SpinStopDelay));
        actions.Add(new FuncAction(() =>
          engine.Stop(closureReel, viewReels[closureReel])));

        // Position just after this reel's Stop call, where the acceleration step is inserted ahead
        // of any other actions added for this reel.
        var sequenceCount = actions.Count;

        for (int anticipatorCount = 0; anticipatorCount < config.AnticipationIcons.Length; anticipatorCount++)
        {
          if (!wasAnticipated[anticipatorCount] && Array.IndexOf(config.AnticipationReels[anticipatorCount], reel) != -1)
          {
            var closureAnticipator = anticipatorCount;

            anticipatorsIconsCounter[anticipatorCount]++;

            // The icon at row 0 is resolved while the plan is built, not when it runs.
            var iconSceneObject = engine.IconModel.Icon(reel, 0, false);
            {
              var icon = iconSceneObject.Components.All[0] as SceneObject;
              if (icon != null)
              {
                animationObject.Add(icon);
                actions.Add(new FuncAction(() =>
                    icon.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("twink")))));
              }
            }

            // Uses the count from earlier reels; with MinIconsForWin 3, once two icons have
            // landed, every later listed reel waits ContinueDurationAnticipating instead of
            // SpinStopDelay.
            if (anticipatorsCounter[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
            {
              actions[index] = Delay(config.ContinueDurationAnticipating);
            }

            if (viewReels[reel].Contains(config.AnticipationIcons[anticipatorCount]))
            {
              anticipatorsCounter[closureAnticipator]++;

              // With MinIconsForWin 3, the second landed icon triggers the step that waits for
              // this reel, plays the acceleration sound and speeds up every later reel for
              // AcceleratedDuration.
              if (anticipatorsCounter[closureAnticipator] == (config.MinIconsForWin[closureAnticipator] - 1))
              {
                var subsequence = new List<AbstractIntervalAction>();
                subsequence.Add(Spin.WaitForStopReel(engine, closureReel));
                subsequence.Add(Sounds.Play(sounds.GetReelAccelerationSound()));
                subsequence.Add(new FuncAction(() =>
                {
                  for (int reelToStop = closureReel + 1; reelToStop < engine.ReelConfig.ReelCount; reelToStop++)
                  {
                    engine.ChangeVelocity(reelToStop, velocity, config.AcceleratedDuration);
                  }
                }, false));

                actions.Insert(sequenceCount, new SequenceAction(subsequence));
              }
              else
              {
                actions.Add(Spin.WaitForStopReel(engine, closureReel));
              }

              // The anticipator for this reel starts together with its sound.
              actions.Add(new ParallelAction(new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, closureAnticipator, -1, closureAnticipator))), Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));

            }
            else if (config.AnticipationReels[anticipatorCount].Length - anticipatorsIconsCounter[anticipatorCount] +
                     anticipatorsCounter[closureAnticipator] < config.MinIconsForWin[closureAnticipator])
            {
              // Reached when the reels left in the list plus the icons found cannot reach
              // MinIconsForWin; for example, 5 listed reels, 3 visited, 0 found and a minimum of 3
              // gives 5 - 3 + 0 = 2 < 3. Teardown happens only if some icon had landed.
              if (anticipatorsCounter[closureAnticipator] != 0)
              {
                actions.Add(Spin.WaitForStopReel(engine, closureReel));
                actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));

                bool isLose = anticipatorsCounter[anticipatorCount] < config.MinIconsForWin[closureAnticipator];

                actions.Add(new FuncAction(() =>
                {
                  for (int j = 0; j < config.AnticipationReels[closureAnticipator].Length; j++)
                  {
                    if (isLose)
                    {
                      anticipatorActivators.Stop(new ReelActivatorParameters(config.AnticipationReels[closureAnticipator][j], closureAnticipator, -1, closureAnticipator));
                    }

                    var anticipatorSound = sounds.GetAnticipatorSound(config.AnticipationReels[closureAnticipator][j], closureAnticipator);
                    if (anticipatorSound != null)
                    {
                      anticipatorSound.Stop();
                    }
                  }
                }));
              }

              // Marks this icon as ruled out, so it is skipped on all later reels.
              wasAnticipated[anticipatorCount] = true;
            }
          }
        }
      }

      // The plan waits for the last reel before it stops the acceleration sound and resets the
      // blinking icons.
      actions.Add(Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
      actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));

      foreach (var bonusIcon in animationObject)
      {
        actions.Add(new FuncAction(() => bonusIcon.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")))));
      }

      actions.Add(new FuncAction(() =>
      {
        // Detaches the handler added at the start, so a later spin's reel changes do not trigger
        // these stop sounds.
        engine.ReelDirectionChange -= playstop;
      }));

      return new SequenceAction(actions);
    }
  }
}
