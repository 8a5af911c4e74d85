/*
 * Builds, ahead of time, one sequential action plan that stops the reels one by one on given
 * target icons and drives anticipation. Once an anticipation icon has landed on enough of its
 * configured reels, later reels wait longer, speed up, and start anticipator animations and
 * sounds. Per-anticipator counters and a lock array are shared between the planning loop and
 * StopActivators. When the scatter did not win, StopActivators appends wind-down steps on an
 * anticipator's last reel and then locks it. A reel-stop sound handler is subscribed when the plan
 * starts and removed by a one-shot handler at its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Games.Game301
{
    internal static class NashvilleNightsActionPlans
    {
        public static AbstractIntervalAction AnticipationSpinStop(
            ReelEngine engine,
            List<List<int>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IReelAnimationActivator anticipatorActivators,
            IReelSoundModel sounds)
        {
            var acceleratedVelocity = new Vector2D {Y = (float) config.AnticipatedSpinSpeed};

            // These arrays are indexed by anticipator, parallel to AnticipationIcons.
            // successAttempts counts the reels planned so far that show that anticipator's icon,
            // and locked marks finished anticipators that later reels skip.
            var successAttempts = new int[config.AnticipationIcons.Length];
            var failedAttempts = new int[config.AnticipationIcons.Length];
            var locked = new bool[config.AnticipationIcons.Length];

            var actions = new List<AbstractIntervalAction>();
            // Decided once from the final view, and only for anticipator 0, by counting every
            // occurrence of its icon on all reels. For example, icons on reels 0, 2 and 4 with
            // MinIconsForWin[0] = 3 give true, which turns off the early wind-down for every
            // anticipator.
            var isScatterWin = viewReels.Sum(reel => reel.Count(icon => icon == config.AnticipationIcons[0])) >= config.MinIconsForWin[0];
            Action<int> playstop = reel =>
            {
                var s = sounds.GetStopReelSound(reel);
                if (s != null)
                    s.Play();
            };
            // Subscribed when the plan starts running, not when it is built; the matching removal
            // is queued at the end.
            actions.Add(new FuncAction(() =>
            {
                engine.ReelDirectionChange += playstop;
            }));

            for (var reelNum = 0; reelNum < viewReels.Count; reelNum++)
            {
                var closureReel = reelNum;
                
                var reelMove = actions.Count;

                actions.Add(ActionPlans.Delay((float)spinConfig.SpinStopDelay));
                
                actions.Add(new FuncAction(() => engine.Stop(closureReel, viewReels[closureReel])));

                // Slot just after this reel's stop command; an acceleration step inserted here
                // runs before anything appended for this reel's anticipators.
                var acceleratedVelocityIndex = actions.Count;

                for (var i = 0; i < config.AnticipationIcons.Length; i++)
                {
                    if (locked[i])
                        continue;

                    if (Array.IndexOf(config.AnticipationReels[i], reelNum) == -1)
                        continue;
                    
                    failedAttempts[i]++;
                    var closureAnticipator = i;
                    // An anticipator is live when one more icon would win. With MinIconsForWin 3
                    // and icons on two earlier reels, 2 >= 2, so this reel waits
                    // ContinueDurationAnticipating instead of SpinStopDelay.
                    if (successAttempts[closureAnticipator] >= config.MinIconsForWin[closureAnticipator]-1)
                    {
                        actions[reelMove] = ActionPlans.Delay((float)config.ContinueDurationAnticipating);
                    }
                    if (viewReels[reelNum].Contains(config.AnticipationIcons[i]))
                    {
                        successAttempts[closureAnticipator]++;

                        // On the anticipator's last reel, with no scatter win, the anticipator is
                        // wound down and locked instead of started.
                        if (IsNeedStopAnticipators(config, isScatterWin, reelNum, i))
                        {
                            StopActivators(engine, viewReels, config, anticipatorActivators, sounds, successAttempts, closureAnticipator, actions, closureReel, i, locked);
                            continue;
                        }

                        // At exactly one short of a win, such as the second icon when three win,
                        // every later reel is accelerated once this reel stops. The inserted
                        // sequence already waits for this reel, so only the else branch appends a
                        // separate wait.
                        if (successAttempts[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
                        {
                            Action action = delegate
                            {
                                for (var reelIndex = closureReel + 1; reelIndex < engine.ReelConfig.ReelCount; reelIndex++)
                                {
                                    engine.ChangeVelocity(reelIndex, acceleratedVelocity, (float)config.AcceleratedDuration);
                                }
                            };
                            actions.Insert(acceleratedVelocityIndex, new SequenceAction(new List<AbstractIntervalAction>
                            {
                                ActionPlans.Spin.WaitForStopReel(engine, closureReel),
                                ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()),
                                new FuncAction(action, false)
                            }));
                        }
                        else
                            actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));

                        var iconIndex = config.AnticipationIcons[i];
                        var iconPosition = viewReels[reelNum].FindIndex(x => x == iconIndex);
                        actions.Add(new ParallelAction(
                            new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, iconPosition, iconIndex, closureAnticipator)), true),
                            ActionPlans.Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));
                        
                    }
                    else if (IsNeedStopAnticipators(config, isScatterWin, reelNum, i))
                    {
                        // When the icon is absent on the anticipator's last reel and the scatter
                        // did not win, the anticipator is wound down the same way as in the
                        // success case.
                        StopActivators(engine, viewReels, config, anticipatorActivators, sounds, successAttempts, closureAnticipator, actions, closureReel, i, locked);
                    }
                }
                
            }

            actions.Add(ActionPlans.Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
            actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));

            // The playstop handler is detached on the first ReelStoped event after this step, and
            // the handler also removes itself, so it runs only once.
            actions.Add(new FuncAction(() =>
            {
                Action<int> stop = null;
                stop = arg =>
                {
                    engine.ReelStoped -= stop;
                    engine.ReelDirectionChange -= playstop;
                };
                engine.ReelStoped += stop;
            }));
            return new SequenceAction(actions);
        }

        private static bool IsNeedStopAnticipators(IAnticipationConfig config, bool isWinScatter, int reelNum, int anticipatorNum)
        {
            // True only when anticipator 0's scatter did not win and reelNum is the last entry in
            // this anticipator's reel list.
            return !isWinScatter && reelNum == config.AnticipationReels[anticipatorNum].Last();
        }

        private static void StopActivators(
            ReelEngine engine,
            List<List<int>> viewReels,
            IAnticipationConfig config,
            IReelAnimationActivator anticipatorActivators,
            IReelSoundModel sounds,
            int[] successAttempts,
            int closureAnticipator,
            List<AbstractIntervalAction> actions,
            int closureReel,
            int anticipatorNum, bool[] locked)
        {
            // An anticipator that never showed its icon gets no wind-down steps, but it is locked
            // in either case.
            if (successAttempts[closureAnticipator] != 0)
            {
                actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
                // isLose is fixed when the plan is built; for example, two icons with
                // MinIconsForWin 3 make it true.
                var isLose = successAttempts[anticipatorNum] < config.MinIconsForWin[closureAnticipator];
                // Indexes of every view reel that contains the icon, taken from the final view
                // rather than only the reels planned so far.
                var indexes = (from x in viewReels.Select((x, i) => new {Reels = x, Index = i})
                               where x.Reels.Contains(config.AnticipationIcons[anticipatorNum])
                               select x.Index).ToList();
                actions.Add(new FuncAction(() =>
                {
                    foreach (var index in indexes)
                    {
                        // Only reels in this anticipator's own list are touched. Their activators
                        // are stopped only on a loss, while their anticipator sounds are stopped
                        // in every case.
                        if (Array.IndexOf(config.AnticipationReels[closureAnticipator], index) >= 0)
                        {
                            if(isLose)
                                anticipatorActivators.Stop(new ReelActivatorParameters(index, closureAnticipator, -1, closureAnticipator));
                            var s = sounds.GetAnticipatorSound(index, closureAnticipator);
                            if(s!=null)
                                s.Stop();
                        }
                    }
                }));
            }
            locked[anticipatorNum] = true;
        }
    }
}
