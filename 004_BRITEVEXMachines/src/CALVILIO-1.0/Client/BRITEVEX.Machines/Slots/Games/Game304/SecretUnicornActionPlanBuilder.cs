/*
 * Builds the action plans that start and stop the reels in a game where some reels can stay still
 * during a respin. The start plan shows the respin popup, clears anticipators and lines, and picks
 * a sound. It then starts every non-excluded reel and holds until each has reported
 * ReelAccelerated. The stop plan is one long sequence of per-reel delays, stop calls and waits.
 * While it runs, it counts anticipation icons for each anticipator to decide when to slow down,
 * speed up, show or drop the anticipation. It relies on three reel engine events that it hooks and
 * unhooks itself, and the RespinAnimator is shared by both plans.
 */
namespace BRITEVEX.Machines.Slots.Games.Game304
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Evtero;
    using Evtero.Actions;
    using ReelsEngine;
    using static ReelsEngine.BaseGame.ActionPlans;
    using ReelsEngine.Lines;
    using ReelsEngine.ReelsSceneObjects;

    internal class SecretUnicornActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Set once in the constructor; used for the popup and to show, switch and hide the reel
        /// anticipator.
        /// </summary>
        public SecretUnicornRespinAnimator RespinAnimator { get; private set; }

        public SecretUnicornActionPlanBuilder
        (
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
            SecretUnicornRespinAnimator respinAnimator
        ) :
            base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
	    {
            RespinAnimator = respinAnimator;
	    }

        /// <summary>
        /// excludedReels lists the reels that do not spin. When any exist, a single acceleration
        /// sound replaces the looping start-spin sound.
        /// </summary>
        internal AbstractIntervalAction BuildStartSpinPlan(BaseGame.Config.ISpinConfig config, IReelSoundModel sounds, BaseGame.Config.IAnticipationConfig anticipatorConfig, int respinCount, IEnumerable<int> excludedReels)
        {
            var notSpinedReels = excludedReels.ToArray();

            return new SeriesAction(
                RespinAnimator.BuildPopupAnimation(respinCount),
                BuildStopAnticipatorAnimations(anticipatorConfig),
                Line.ClearLines(lineRenderer),
                notSpinedReels.Length > 0 ? PlayAccelerationSound(sounds) : Sounds.PlayLooping(sounds.GetStartSpinSound()),
                StartSpin(engine, config.SpinStartDelay, new Vector2D(0, config.SpinSpeed), config.AccelerationDuration, notSpinedReels)
            );
        }

        private AbstractIntervalAction PlayAccelerationSound(IReelSoundModel sounds)
        {
            var sound = sounds.GetReelAccelerationSound();

            return new FuncAction(() =>
                {
                    if (sound != null)
                    {
                        sound.Play();
                    }
                });
        }

        /// <summary>
        /// Spins reels 0 to ReelCount-1 minus the excluded ones, starting each through ReelAction.
        /// Completion is set by an open-ended wait that ends only when every spinning reel has
        /// accelerated.
        /// </summary>
        private AbstractIntervalAction StartSpin(ReelEngine reelEngine, int delay, Vector2D velocity, int accelerationTime, IEnumerable<int> excludedReels)
        {
            var notSpinedReels = excludedReels.ToArray();
            var listReels = Enumerable.Range(0, reelEngine.ReelConfig.ReelCount).Except(notSpinedReels).ToList();
                
            var roll = ReelAction(
                listReels,
                delay,
                reel =>
                    {
                        reelEngine.Start(reel, velocity, accelerationTime);
                    });

            // A negative-infinity duration keeps the wait running until wait.End() is called from
            // the event handler below.
            var wait = new EmptyAction {Duration = float.NegativeInfinity};

            // One bit per reel, with excluded reels cleared. For example, ReelCount 5 gives
            // 0b11111 (31), and excluding reels 1 and 3 leaves 0b10101 (21).
            var reelAccelerateMask = (1 << reelEngine.ReelConfig.ReelCount) - 1;
            reelAccelerateMask = notSpinedReels.Aggregate(reelAccelerateMask, (current, reel) => current &= ~(1 << reel));

            // Declared as null first so the lambda can refer to itself when it unsubscribes.
            Action<int> onReelAccelerated = null;

            // Clears the bit of the reel that accelerated, so a repeated event for the same reel
            // changes nothing. When the mask reaches zero, it ends the wait and detaches itself.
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
            // The subscription is made while the plan is being built, not when it runs.
            reelEngine.ReelAccelerated += onReelAccelerated;

            var result = new ParallelAction(wait, roll);

            // During a respin with at least one spinning reel, the anticipator is shown on the
            // first spinning reel before the spin starts.
            return notSpinedReels.Length > 0 &&  listReels.Count > 0
                ? new SeriesAction(
                    RespinAnimator.ShowReelAnticipator(listReels[0]),
                    result
                    ) 
                : result;
        }

        /// <summary>
        /// Makes one DiscreteAction per reel from the delay and the reel index and chains them in a
        /// sequence. Each action's ValueChange forwards to the callback, so reels are started one
        /// after another.
        /// </summary>
        private AbstractIntervalAction ReelAction(IEnumerable<int> reels, int reelsDelay, Action<int> reelsNumberChange)
        {
            var allActions = new List<AbstractIntervalAction>();
            foreach (var reel in reels)
            {
                var action = new DiscreteAction<int>().WithParameters(reelsDelay, reel);
                action.ValueChange += reelsNumberChange;

                allActions.Add(action);
            }

            return new SequenceAction(allActions); 
        }

        /// <summary>
        /// Runs the stop sequence, then stops the start-spin sound: abruptly in a respin, with a
        /// fade otherwise.
        /// </summary>
        internal AbstractIntervalAction BuildStopSpinPlan(List<List<int>> viewReels, BaseGame.Config.IAnticipationConfig config, BaseGame.Config.ISpinConfig spinConfig, IReelSoundModel sounds, IEnumerable<int> excludedReels, IEnumerable<RespinItemInfo> addedIconsInfo, bool isRespin)
        {
            var plan = new List<AbstractIntervalAction>
                {
                    StopSpin(engine, viewReels, config, spinConfig, anticipatorActivator, sounds, excludedReels, addedIconsInfo, isRespin),
                    isRespin ? Sounds.Stop(sounds.GetStartSpinSound()) : Sounds.FadeStop(sounds.GetStartSpinSound())
                };

            return new SequenceAction(plan, true);
        }

        /// <summary>
        /// Adds a stop delay and a stop call for each spinning reel. Waits, sounds and anticipator
        /// actions are inserted around them, depending on how many anticipation icons have landed
        /// so far.
        /// </summary>
        private AbstractIntervalAction StopSpin(ReelEngine reelEngine, IReadOnlyList<List<int>> viewReels, BaseGame.Config.IAnticipationConfig config, BaseGame.Config.ISpinConfig spinConfig, 
            IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds, IEnumerable<int> excludedReels, IEnumerable<RespinItemInfo> addedIconsInfo, bool respin)
        {
            var notSpinedReels = excludedReels.ToArray();

            var spinedReels = Enumerable.Range(0, reelEngine.ReelConfig.ReelCount).Except(notSpinedReels).ToList();
            // For each anticipator: spineAfterReels counts the anticipation reels accounted for so
            // far, spinedBeforeReels counts those showing its icon, and isNeverShow marks an
            // anticipator that can no longer reach MinIconsForWin.
            var spineAfterReels = new int[config.AnticipationIcons.Length];
            var spinedBeforeReels = new int[config.AnticipationIcons.Length];
            var isNeverShow = new bool[config.AnticipationIcons.Length];
            var stopReelsActions = new List<AbstractIntervalAction>();
            
                
            var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);

            // Any excluded reel forces respin mode, whatever the caller passed.
            var isRespin = notSpinedReels.Length > 0 ? true : respin;

            // Distinct reels that received added icons, passed to SwitchReelAnticipator on each
            // reel stop.
            var addedReels = addedIconsInfo.Select(p => p.Reel).Distinct().ToList();
            if (notSpinedReels.Length > 0)
            {
                for(int anticipatorNum=0; anticipatorNum<config.AnticipationIcons.Length; anticipatorNum++)
                {
                    var wildNum = config.AnticipationIcons[anticipatorNum];
                    foreach (var reel in notSpinedReels)
                    {
                        if (config.AnticipationReels[anticipatorNum].Contains(reel))
                        {
                            spineAfterReels[anticipatorNum]++;
                            if (viewReels[reel].Contains(wildNum))
                            {
                                spinedBeforeReels[anticipatorNum]++;
                            }
                        }
                    }

                    // The reels still to stop plus the icons already found give the best possible
                    // count. For example, with 5 anticipation reels, 2 of them excluded and 1
                    // showing the icon, the best is 5-2+1=4; with MinIconsForWin 5, this
                    // anticipator is never shown.
                    if (config.AnticipationReels[anticipatorNum].Length - spineAfterReels[anticipatorNum] + spinedBeforeReels[anticipatorNum] < config.MinIconsForWin[anticipatorNum])
                    {
                        isNeverShow[anticipatorNum] = true;
                    }
                }
            }

            // Hooked to ReelDirectionChange to play each reel's stop sound; a reel without a sound
            // is skipped.
            Action<int> playstop = 
                reel =>
                {
                    var sound = sounds.GetStopReelSound(reel);
                    if (sound == null)
                        return;

                    sound.Play();
                };

            Action<int> reelStop =
                reel =>
                {
                    RespinAnimator.SwitchReelAnticipator(sounds, isRespin, reel, addedReels, spinedReels);
                };

            // Hides the anticipator on the last spinning reel, then removes reelStop and itself.
            // playstop is removed separately at the end of the plan.
            Action slotStop = null;
            slotStop = () => 
                {
                    RespinAnimator.HideReelAnticipator(isRespin, spinedReels.Last());
                    reelEngine.ReelStoped -= reelStop;
                    reelEngine.SlotsStoped -= slotStop;
                };

            // These handlers are attached when the plan starts running, not while it is built.
            stopReelsActions.Add(
                new FuncAction(() =>
                {
                    reelEngine.ReelStoped += reelStop;
                    reelEngine.SlotsStoped += slotStop;
                    reelEngine.ReelDirectionChange += playstop;
                }, true));

            foreach (var reel in spinedReels)
            {
                var closureReel = reel;

                // In a respin, each reel is first switched to the anticipated spin speed.
                if (isRespin)
                {
                    stopReelsActions.Add(
                        new FuncAction(() => reelEngine.ChangeVelocity(closureReel, velocity, config.AcceleratedDuration)));
                }

                // This index marks the delay slot, which later steps can swap for
                // ContinueDurationAnticipating.
                var actionStartSpinBeforeReelStop = stopReelsActions.Count;

                stopReelsActions.Add(Delay(spinConfig.SpinStopDelay));

                stopReelsActions.Add(
                    new FuncAction(() => reelEngine.Stop(closureReel, viewReels[closureReel]), true));

                // Waits inserted at this index run right after this reel's stop call and before
                // any steps appended later for the same reel.
                var actionWaitBeforeReelStopIndex = stopReelsActions.Count;

                if (isRespin)
                {
                    // In a respin, each reel stops after the anticipating duration, and the
                    // acceleration sound is restarted once the reel has stopped.
                    stopReelsActions[actionStartSpinBeforeReelStop] = Delay(config.ContinueDurationAnticipating);

                    var sequenceReelStop = new List<AbstractIntervalAction>();
                    sequenceReelStop.Add(Spin.WaitForStopReel(reelEngine, closureReel));
                    sequenceReelStop.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
                    sequenceReelStop.Add(Sounds.Play(sounds.GetReelAccelerationSound()));
                    stopReelsActions.Insert(actionWaitBeforeReelStopIndex, new SequenceAction(sequenceReelStop, true));
                }

                for (int anticipatorNum = 0; anticipatorNum < config.AnticipationIcons.Length; anticipatorNum++)
                {
                    var closureAnticipator = anticipatorNum;

                    // Only anticipators still able to win, and only reels that are in their
                    // anticipation list, are processed.
                    if (!isNeverShow[anticipatorNum] && Array.IndexOf(config.AnticipationReels[anticipatorNum], reel) != -1)
                    {
                        spineAfterReels[anticipatorNum]++;
                        
                        var wildNum = config.AnticipationIcons[anticipatorNum];
                        // Once the count is one icon short of a win, this reel waits the
                        // anticipating duration before stopping. For example, with MinIconsForWin
                        // 3 and 2 icons found, the delay is extended.
                        if (spinedBeforeReels[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
                        {
                            stopReelsActions[actionStartSpinBeforeReelStop] = Delay(config.ContinueDurationAnticipating);
                        }

                        if (viewReels[reel].Contains(wildNum))
                        {
                            spinedBeforeReels[closureAnticipator]++;
                            // Reaching exactly one short on this reel: after it stops, the
                            // acceleration sound plays and every higher-index reel is sped up.
                            if (spinedBeforeReels[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
                            {
                                var sequenceReelStop = new List<AbstractIntervalAction>();
                                sequenceReelStop.Add(Spin.WaitForStopReel(reelEngine, closureReel));
                                sequenceReelStop.Add(Sounds.Play(sounds.GetReelAccelerationSound()));
                                sequenceReelStop.Add(new FuncAction(() =>
                                    {
                                        for (var nextReel = closureReel + 1; nextReel < reelEngine.ReelConfig.ReelCount; nextReel++)
                                        {
                                            reelEngine.ChangeVelocity(nextReel, velocity, config.AcceleratedDuration);
                                        }
                                    }));
                                stopReelsActions.Insert(actionWaitBeforeReelStopIndex, new SequenceAction(sequenceReelStop, true));
                            }
                            else
                            {
                                stopReelsActions.Add(Spin.WaitForStopReel(reelEngine, closureReel));
                            }

                            var iconIndex = config.AnticipationIcons[anticipatorNum];
                            // Row of the first matching icon on this reel; Contains has already
                            // been checked, so it is found.
                            var iconPosition = viewReels[reel].FindIndex(x => x == iconIndex);
                            // Starts the anticipator animation at that icon and plays its sound at
                            // the same time.
                            stopReelsActions.Add(
                                new ParallelAction(
                                    new FuncAction(
                                        () =>
                                        {
                                            anticipatorActivators.Start(
                                                new ReelActivatorParameters(closureReel, iconPosition, iconIndex,
                                                    closureAnticipator));
                                        }, true),
                                    Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));
                        }
                        else
                        {
                            // If this anticipator can no longer reach the minimum, it is dropped.
                            // For example, with 5 anticipation reels, 4 accounted for and 1 found,
                            // 5-4+1=2 is below a minimum of 3.
                            if (config.AnticipationReels[anticipatorNum].Length - spineAfterReels[anticipatorNum] + spinedBeforeReels[closureAnticipator] < config.MinIconsForWin[closureAnticipator])
                            {
                                // Teardown is needed only if some icon was already shown. It waits
                                // for the reel to stop, stops the acceleration sound, then stops
                                // the activators and sounds on the affected reels.
                                if (spinedBeforeReels[closureAnticipator] != 0)
                                {
                                    stopReelsActions.Add(Spin.WaitForStopReel(reelEngine, closureReel));
                                    stopReelsActions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));

                                    var isLose = spinedBeforeReels[anticipatorNum] < config.MinIconsForWin[closureAnticipator];
                                    // Indices of all reels whose view contains the anticipator's
                                    // icon, computed at build time and including excluded reels.
                                    var affectedReels =
                                        viewReels.Select((r, i) => new { Reels = r, Index = i }).Where(r => r.Reels.Contains(config.AnticipationIcons[anticipatorNum])).Select(r => r.Index).ToList();

                                    stopReelsActions.Add(
                                        new FuncAction(
                                            () =>
                                            {
                                                foreach (var affectedReel in affectedReels)
                                                {
                                                    if (Array.IndexOf(config.AnticipationReels[closureAnticipator], affectedReel) >= 0)
                                                    {
                                                        if (isLose)
                                                        {
                                                            anticipatorActivators.Stop(new ReelActivatorParameters(affectedReel, closureAnticipator, -1, closureAnticipator));
                                                        }

                                                        var anticipatorSoud = sounds.GetAnticipatorSound(affectedReel,closureAnticipator);
                                                        if (anticipatorSoud != null)
                                                        {
                                                            anticipatorSoud.Stop();
                                                        }
                                                    }
                                                }                                            
                                            },true));
                                }

                                // Later reels skip this anticipator.
                                isNeverShow[anticipatorNum] = true;
                            }
                        }
                    }
                }
            }

            // After the last spinning reel stops, the acceleration sound is stopped. A one-shot
            // ReelStoped handler then removes playstop and itself.
            stopReelsActions.Add(Spin.WaitForStopReel(reelEngine, spinedReels.Last()));
            stopReelsActions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));

            stopReelsActions.Add(new FuncAction(() =>
                {
                    Action<int> stop = null;
                    stop = _ =>
                        {
                            reelEngine.ReelStoped -= stop;
                            reelEngine.ReelDirectionChange -= playstop;
                        };
                    reelEngine.ReelStoped += stop;
                },
            true));

            return new SequenceAction(stopReelsActions, true);
        }
    }
}
