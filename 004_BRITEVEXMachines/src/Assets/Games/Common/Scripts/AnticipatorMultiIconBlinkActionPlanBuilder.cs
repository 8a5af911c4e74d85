/*
 * Builds the timed action sequence that stops the reels one by one for an anticipated spin. Each
 * anticipation icon counts how many of its reels have stopped and how many showed the icon. The
 * counts decide whether a reel waits longer before stopping, whether later reels speed up, and
 * whether the anticipation animations and sounds start or are cancelled. Blinking icons get a
 * "twink" event when they land and a "default" event once the last reel stops. The reel-stop sound
 * handler is attached at the start of the plan and removed by a one-shot handler at the end.
 */
namespace BRITEVEX.Machines.Slots.Games.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.Actions;
    using Evtero.Events;
    using Evtero.Scene;
    using ReelsEngine;
    using ReelsEngine.BaseGame;
    using static ReelsEngine.BaseGame.ActionPlans;
    using ReelsEngine.BaseGame.Config;
    using ReelsEngine.Lines;
    using ReelsEngine.ReelsSceneObjects;

    public class AnticipatorMultiIconBlinkActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Icon ids allowed to blink; when null, every anticipation icon that lands blinks.
        /// </summary>
        private readonly int[] _blinkIconIndexes;

        public AnticipatorMultiIconBlinkActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, int[] blinkIconIndexes = null)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _blinkIconIndexes = blinkIconIndexes;
        }

        /// <summary>
        /// Runs the anticipation stop plan to completion, then fades out the start-spin sound.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(new List<AbstractIntervalAction>()
            {
                AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                Sounds.FadeStop(sounds.GetStartSpinSound()),
            }, true);
        }

        /// <summary>
        /// All counters and flags below are indexed by anticipator (by position in
        /// config.AnticipationIcons). They are updated while the list is built, not when it plays,
        /// so every decision is made in advance from viewReels. Example with MinIconsForWin 3 and
        /// AnticipationReels {0,2,4}: icons on reels 0 and 2 bring the icon count to 2 on reel 2,
        /// which inserts the acceleration of reels 3 and 4; on reel 4 the count is already 2, so
        /// its pre-stop delay becomes ContinueDurationAnticipating.
        /// </summary>
        public AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds)
        {
            // Number of this anticipator's reels reached so far, whether or not the icon landed.
            var anticipationCounters = new int[config.AnticipationIcons.Length];
            var anticipationIconCounters = new int[config.AnticipationIcons.Length];
            // Once set, the anticipator is skipped for all later reels.
            var deactivated = new bool[config.AnticipationIcons.Length];
            var actions = new List<AbstractIntervalAction>();
            var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);

            var blinkScenes = new List<SceneObject>(viewReels.Count);

            Action<int> playstop = delegate(int reel)
            {
                var sound = sounds.GetStopReelSound(reel);
                if (sound != null)
                {
                    sound.Play();
                }
            };

            // Attaches the per-reel stop sound for the whole plan; it is detached by the handler
            // added in the last step.
            actions.Add(new FuncAction(() => engine.ReelDirectionChange += playstop, true));

            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                var closureReel = reel;
                // Remembers the slot of this reel's pre-stop delay so an anticipator can replace
                // it later in this loop.
                var beforeSpinPlanIndex = actions.Count;
                actions.Add(Delay(spinConfig.SpinStopDelay));
                actions.Add(new FuncAction(() => engine.Stop(closureReel, viewReels[closureReel]), true));
                // Acceleration plans are inserted here, right after the stop call and ahead of any
                // actions already added for this reel.
                var insertSpinPlanIndex = actions.Count;
                for (var anticipatorNum = 0; anticipatorNum < config.AnticipationIcons.Length; anticipatorNum++)
                {
                    if (deactivated[anticipatorNum] || Array.IndexOf(config.AnticipationReels[anticipatorNum], reel) == -1)
                    {
                        continue;
                    }
                    Action resumeSound;
                    var closureAnticipator = anticipatorNum;
                    anticipationCounters[anticipatorNum]++;
                    // Tested before this reel's icon is counted, so the longer delay applies only
                    // to reels after the one that reached MinIconsForWin - 1.
                    if (anticipationIconCounters[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
                    {
                        actions[beforeSpinPlanIndex] = Delay(config.ContinueDurationAnticipating);
                    }
                    if (viewReels[reel].Contains(config.AnticipationIcons[anticipatorNum]))
                    {
                        SceneObject blinkIconSceneObject = null;
                        // Uses the first component of the icon as its scene object; icons whose
                        // first component is not a SceneObject are not blinked.
                        if (_blinkIconIndexes == null || _blinkIconIndexes.Contains(config.AnticipationIcons[anticipatorNum]))
                        {
                            var blinkIcon = engine.IconModel.Icon(reel, config.AnticipationIcons[anticipatorNum], false);
                            blinkIconSceneObject = blinkIcon.Components.All[0] as SceneObject;
                            if (blinkIconSceneObject != null)
                            {
                                blinkScenes.Add(blinkIconSceneObject);
                            }
                        }
                        anticipationIconCounters[closureAnticipator]++;
                        // Only the reel that brings the count to exactly one short of a win
                        // triggers acceleration, so it happens once per anticipator.
                        if (anticipationIconCounters[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
                        {
                            resumeSound = () =>
                            {
                                // Speeds up every reel after this one, counted up to the engine's
                                // reel count.
                                for (var reel2 = closureReel + 1; reel2 < engine.ReelConfig.ReelCount; reel2++)
                                {
                                    engine.ChangeVelocity(reel2, velocity, config.AcceleratedDuration);
                                }
                            };
                            var acceleratedPlan = new List<AbstractIntervalAction>();
                            acceleratedPlan.Add(Spin.WaitForStopReel(engine, closureReel));
                            acceleratedPlan.Add(Sounds.Play(sounds.GetReelAccelerationSound()));
                            acceleratedPlan.Add(new FuncAction(resumeSound, false));
                            actions.Insert(insertSpinPlanIndex, new SequenceAction(acceleratedPlan, true));
                        }
                        else
                        {
                            actions.Add(Spin.WaitForStopReel(engine, closureReel));
                        }
                        if (blinkIconSceneObject != null)
                        {
                            actions.Add(new FuncAction(() => blinkIconSceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("twink"))), true));
                        }
                        var iconIndex = config.AnticipationIcons[anticipatorNum];
                        // Row of the first occurrence of the icon on this reel.
                        var iconPosition = viewReels[reel].FindIndex(x => x == iconIndex);
                        actions.Add(new ParallelAction(
                            new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, iconPosition, iconIndex, closureAnticipator)), true),
                            Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));
                    }
                    else if ((config.AnticipationReels[anticipatorNum].Length - anticipationCounters[anticipatorNum] + anticipationIconCounters[closureAnticipator]) < config.MinIconsForWin[closureAnticipator])
                    {
                        // Cleanup is only needed if an earlier reel already started anticipation
                        // for this icon.
                        if (anticipationIconCounters[closureAnticipator] != 0)
                        {
                            actions.Add(Spin.WaitForStopReel(engine, closureReel));
                            actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
                            var isLose = anticipationIconCounters[anticipatorNum] < config.MinIconsForWin[closureAnticipator];
                            // Indexes of every reel in the whole result that shows the icon; the
                            // action below keeps only those that belong to this anticipator.
                            var affectedReels = viewReels.Select((r, i) => new { Reels = r, Index = i }).Where(r => r.Reels.Contains(config.AnticipationIcons[anticipatorNum])).Select(r => r.Index).ToList();
                            actions.Add(new FuncAction(() =>
                            {
                                foreach (var i in affectedReels)
                                {
                                    if (Array.IndexOf(config.AnticipationReels[closureAnticipator], i) >= 0)
                                    {
                                        if (isLose)
                                        {
                                            anticipatorActivators.Stop(new ReelActivatorParameters(i, closureAnticipator, -1, closureAnticipator));
                                        }
                                        var sound = sounds.GetAnticipatorSound(i, closureAnticipator);
                                        if (sound != null)
                                        {
                                            sound.Stop();
                                        }
                                    }
                                }
                            }, true));
                        }
                        deactivated[anticipatorNum] = true;
                    }
                }
            }

            // The blinking icons are reset only after the last reel has stopped.
            actions.Add(Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
            actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
            foreach (var anticipatorIcon in blinkScenes)
            {
                var closureIcon = anticipatorIcon;
                actions.Add(new FuncAction(() =>
                {
                    closureIcon.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
                }, true));
            }
            // Registers a handler that removes itself and the stop sound handler on the next
            // ReelStoped event raised after this point.
            actions.Add(new FuncAction(() =>
            {
                Action<int> stop = null;
                stop = (int _) =>
                {
                    engine.ReelStoped -= stop;
                    engine.ReelDirectionChange -= playstop;
                };
                engine.ReelStoped += stop;
            }, true));
            return new SequenceAction(actions, true);
        }
    }
}
