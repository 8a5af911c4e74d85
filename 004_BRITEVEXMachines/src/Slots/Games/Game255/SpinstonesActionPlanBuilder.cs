/*
 * Builds the reel-stop sequence with anticipation for the Spinstones game as one flat list of
 * actions run in order. Reels are stopped one after another. For each anticipation icon the
 * builder counts how many of its reels have stopped and how many of those show the icon. Once a
 * win needs only one more icon, the later reels are sped up and spin longer. When a win becomes
 * impossible, that icon's effects are stopped. Reel stop sounds play through a direction-change
 * handler that is removed after the last reel stops.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;

namespace BRITEVEX.Machines.Slots.Games.Game255
{
    class SpinstonesActionPlanBuilder : ExpandingWildsActionPlanBuilder
    {
        public SpinstonesActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            FastString animationName,
            IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<int> wildIcons,
            List<int> scatterIcons,
            IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator,
                wildIcons, scatterIcons, wildEnumerator)
        {
        }

        /// <summary>
        /// The anticipated stop runs first, then the start-spin sound fades out.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(
            List<List<int>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IReelSoundModel sounds)
        {
            return
                new SequenceAction(new List<AbstractIntervalAction>()
                {
                    AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                    ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound()),
                }, true);
        }

        public static AbstractIntervalAction AnticipationSpinStop(
            ReelEngine engine,
            List<List<int>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IReelAnimationActivator anticipatorActivators,
            IReelSoundModel sounds)
        {
            // For anticipator i: hitCounts is how many of its reels have been processed,
            // targetCounts is how many of those show its icon, and isOver marks that it needs no
            // further handling.
            int[] hitCounts = new int[config.AnticipationIcons.Length];
            int[] targetCounts = new int[config.AnticipationIcons.Length];
            bool[] isOver = new bool[config.AnticipationIcons.Length];

            var actions = new List<AbstractIntervalAction>();

            // Only the vertical component is set, so accelerated reels spin along the reel axis at
            // AnticipatedSpinSpeed.
            var velocity = new Vector2D(0f, config.AnticipatedSpinSpeed);

            var scenObjects = new List<Evtero.Scene.SceneObject>(viewReels.Count);

            Action<int> playstop = reel =>
            {
                Evtero.Scene.BaseSoundSceneObject stopForReel = sounds.GetStopReelSound(reel);
                if (stopForReel != null)
                {
                    stopForReel.Play();
                }
            };

            // Each reel's stop sound plays when the engine reports a direction change for that
            // reel; the handler is removed at the end of the plan.
            actions.Add(new FuncAction(() => { engine.ReelDirectionChange += playstop; }));

            for (int reel = 0; reel < viewReels.Count; ++reel)
            {
                int closureReel = reel;

                // The index of this reel's delay is remembered so the delay can be swapped for the
                // longer anticipation duration below.
                int lastSpinStep = actions.Count;
                actions.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));
                actions.Add(new FuncAction(() => { engine.Stop(closureReel, viewReels[closureReel]); }));

                // Actions inserted at this index land right after this reel's stop command and
                // before anything else added for the reel.
                int startLoopOffset = actions.Count;

                for (int i = 0; i < config.AnticipationIcons.Length; i++)
                {
                    if (isOver[i])
                        continue;

                    // Only anticipators that are still active and that list this reel among their
                    // reels are handled.
                    if (Array.IndexOf(config.AnticipationReels[i], reel) == -1)
                        continue;

                    int closureAnticipator = i;

                    // The icon in row 0 of this reel is gathered so it can be reset to its default
                    // state once all reels have stopped.
                    var iconSceneObject =
                        engine.IconModel.Icon(closureReel, 0, false).Components.All[0] as Evtero.Scene.SceneObject;

                    if (iconSceneObject != null)
                    {
                        scenObjects.Add(iconSceneObject);
                    }

                    hitCounts[i]++;

                    // This check runs before the current reel's icon is counted, so it reflects
                    // earlier reels only. With MinIconsForWin 3 and the icon on reels 0 and 1,
                    // targetCounts is 2, so reel 2 waits ContinueDurationAnticipating instead of
                    // SpinStopDelay.
                    if (targetCounts[closureAnticipator] >= (config.MinIconsForWin[closureAnticipator] - 1))
                    {
                        actions[lastSpinStep] = ActionPlans.Delay(config.ContinueDurationAnticipating);
                    }

                    if (viewReels[reel].Contains(config.AnticipationIcons[i]))
                    {
                        targetCounts[closureAnticipator]++;

                        // When this reel brings the count to one short of a win, the plan waits
                        // for the reel to stop, plays the acceleration sound and speeds up every
                        // later reel. With 5 reels stopping on reel 1, reels 2 to 4 change
                        // velocity over AcceleratedDuration.
                        if (targetCounts[closureAnticipator] == (config.MinIconsForWin[closureAnticipator] - 1))
                        {
                            actions.Insert(startLoopOffset,
                                new SequenceAction(
                                    new List<AbstractIntervalAction>()
                                    {
                                        ActionPlans.Spin.WaitForStopReel(engine, closureReel),
                                        ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()),
                                        new FuncAction(() =>
                                        {
                                            int startReel = closureReel + 1;
                                            for (int r = startReel; r < engine.ReelConfig.ReelCount; r++)
                                            {
                                                engine.ChangeVelocity(r, velocity, config.AcceleratedDuration);
                                            }
                                        }, false)
                                    })
                            );
                        }
                        else
                        {
                            actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                        }

                        // The anticipator activator and its sound start together for the reel that
                        // just showed the icon.
                        actions.Add(new ParallelAction(
                            new FuncAction(() =>
                            {
                                anticipatorActivators.Start(new ReelActivatorParameters(closureReel,
                                    closureAnticipator, -1, closureAnticipator));
                            }),
                            ActionPlans.Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))
                            ));

                        if (iconSceneObject != null)
                        {
                            // The matching icon is switched to its twink state. The default event
                            // posted at the end undoes this.
                            actions.Add(new FuncAction(() =>
                            {
                                iconSceneObject.StateMachine.PostEvent(
                                    new ParamEvent<FastString>(FastString.Make("twink")));
                            }));
                        }
                    }
                    else if (config.AnticipationReels[i].Length - hitCounts[i] + targetCounts[closureAnticipator] <
                             config.MinIconsForWin[closureAnticipator])
                    {
                        // This branch is reached when the icon is missing and the reels left plus
                        // the hits so far fall below MinIconsForWin. With 5 reels, a minimum of 3
                        // and no hits after 3 reels, 5-3+0=2 is below 3. Anticipation effects are
                        // shut down only if some hit had already started them.
                        if (targetCounts[closureAnticipator] != 0)
                        {
                            bool isLose = targetCounts[i] < config.MinIconsForWin[closureAnticipator];
                            actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                            actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
                            actions.Add(new FuncAction(() =>
                            {
                                // Activators and anticipator sounds are stopped on every reel of
                                // this anticipator, not only on the current reel.
                                for (int j = 0; j < config.AnticipationReels[closureAnticipator].Length; ++j)
                                {
                                    if (isLose)
                                    {
                                        anticipatorActivators.Stop(new ReelActivatorParameters(
                                            config.AnticipationReels[closureAnticipator][j], closureAnticipator,
                                            -1, closureAnticipator));
                                    }

                                    Evtero.Scene.BaseSoundSceneObject playAnticipator =
                                        sounds.GetAnticipatorSound(config.AnticipationReels[closureAnticipator][j], closureAnticipator);
                                    if (playAnticipator != null)
                                    {
                                        playAnticipator.Stop();
                                    }
                                }
                            }));
                        }

                        // Once marked over, later reels skip this anticipator, so it is neither
                        // counted nor shut down again.
                        isOver[i] = true;
                    }
                }
            }

            // Clean-up waits for the last reel to stop, whether or not it was accelerated.
            actions.Add(ActionPlans.Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));

            actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

            // A separate action is queued for each gathered icon to return it to the default
            // state.
            foreach (var bonusIcon in scenObjects)
            {
                actions.Add(new FuncAction(() =>
                {
                    bonusIcon.StateMachine.PostEvent(
                        new ParamEvent<FastString>(FastString.Make("default")));
                }));
            }

            // A one-shot handler removes itself and the stop-sound handler on the next ReelStoped
            // event, so neither stays attached after this spin.
            actions.Add(new FuncAction(() =>
                {
                    Action<int> stop = null;
                    stop = _ =>
                    {
                        engine.ReelStoped -= stop;
                        engine.ReelDirectionChange -= playstop;
                    };
                    engine.ReelStoped += stop;
                }
            ));

            return new SequenceAction(actions);
        }
    }
}
