/*
 * Rewrites Magic Trixie reel values before the shared wild-line machinery sees them, and builds
 * the reel-stop action plan. Line animation first folds secret and high-index icons back to lower
 * indexes in the caller's view reels, then hands off to the base builder. A stopping spin gets a
 * plain stop in either free-spin mode and an anticipated stop otherwise. The anticipated stop is
 * one SequenceAction built up front from per-reel delays and stops, anticipator starts or
 * cancellations, and reel acceleration. A stop-sound handler is subscribed to ReelDirectionChange
 * when the plan starts and is removed after the last reel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using static ReelsEngine.BaseGame.ActionPlans;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Game320
{
    internal class MagicTrixieActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Read only when a spin stops, to skip anticipation during free spins.
        /// </summary>
        private readonly SlotStateProvider _slotState;

        public MagicTrixieActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, SlotStateProvider slotState)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _slotState = slotState;
        }

        /// <summary>
        /// Calls the shared StartLineSound with this game's wild icons and the spin config's blink
        /// timing.
        /// </summary>
        protected override AbstractIntervalAction GetStartLineSoundAction(AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds)
        {
            return RegularWildActionPlans.Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, true);
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // Mutates viewReels in place, so the caller's list sees the remapped values too.
            // Values up to LastOrdinaryIconIndex are left alone. Above it, a value matching no
            // scatter state is shifted down by OffsetOrdinarySecretIcons, so a non-scatter 20
            // becomes 5. SecretStickyWild becomes 0, SecretOrdinary becomes 1, and any other
            // scatter state keeps its value.
            viewReels.Foreach((reel, line, value) =>
            {
                if (value > MagicTrixieConstants.LastOrdinaryIconIndex)
                {
                    var state = MagicTrixieConstants.GetScatterState(value);
                    if (state == Game320.ScatterIcons.None)
                    {
                        viewReels[reel][line] = value - MagicTrixieConstants.OffsetOrdinarySecretIcons;
                        return;
                    }

                    switch (state)
                    {
                        case Game320.ScatterIcons.SecretStickyWild:
                            viewReels[reel][line] = 0;
                            return;
                        case Game320.ScatterIcons.SecretOrdinary:
                            viewReels[reel][line] = 1;
                            return;
                    }
                }
            });
            return base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
        }

        public override AbstractIntervalAction CheckAnticipationsBehavior(List<List<int>> viewReels, IAnticipationConfig anticipationConfig, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            if (_slotState.IsFreespins || _slotState.IsRegularFreespins)
            {
                return BuildStopRegularSpinPlan(viewReels, spinConfig, sounds);
            }

            return BuildStopAnticipatedSpinPlan(viewReels, anticipationConfig, spinConfig, sounds);
        }

        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            // Runs the whole anticipated stop, then fades the start-spin sound.
            return new SequenceAction(new List<AbstractIntervalAction>
                {
                    AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                    Sounds.FadeStop(sounds.GetStartSpinSound())
                }, true);
        }

        /// <summary>
        /// All decisions about which reels anticipate, accelerate or cancel are made now from the
        /// final viewReels. Only the per-reel effects are deferred into FuncActions that run when
        /// the plan plays.
        /// </summary>
        private AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds)
        {
            var lastAnticipationPosition = new int[config.AnticipationIcons.Length];
            var anticipatorStarted = new int[config.AnticipationIcons.Length];
            var wasAnticipated = new bool[config.AnticipationIcons.Length];

            var ret = new List<AbstractIntervalAction>();

            var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);

            // Only the first additional icon is used, and it counts as a hit for every
            // anticipator.
            var additionalAnticipationIcon = config.AdditionalAnticipationIcons[0][0];

            // Counts matching cells on consecutive reels from the left and stops at the first reel
            // with none, so a reel with two matches adds two. Example: matches per reel of 1, 2,
            // 0, 1 give 3.
            var dropBonusIconCount = 0;
            foreach (var reel in viewReels)
            {
                var hasBonus = false;
                foreach (var icn in reel)
                {
                    if (icn == additionalAnticipationIcon || icn == config.AnticipationIcons[0])
                    {
                        dropBonusIconCount ++;
                        hasBonus = true;
                    }
                }

                if (!hasBonus) break;
            }

            // When that run already reaches the length of the first anticipator's reel list, a
            // later miss ends all anticipation by setting action to false. It does not cancel with
            // stop effects.
            var start = dropBonusIconCount >= config.AnticipationReels[0].Length;

            void PlaystopVoid(int reel)
            {
                var soundObject = sounds.GetStopReelSound(reel);
                if (soundObject != null)
                {
                    soundObject.Play();
                }
            }

            // Kept in one variable so that the instance added here is the same one removed at the
            // end.
            Action<int> playstop = PlaystopVoid;

            ret.Add(new FuncAction(() => { engine.ReelDirectionChange += playstop; }));

            var action = true;
            // closureReel1 copies the loop variable because a for loop shares one variable, and
            // without the copy the deferred lambdas would see viewReels.Count.
            for (var closureReel = 0; closureReel < viewReels.Count; closureReel++)
            {
                var closureReel1 = closureReel;
                // index marks this reel's pre-stop delay so it can be replaced later. index1 is
                // the slot right after the stop, where acceleration is inserted.
                var index = ret.Count;
                
                ret.Add(Delay(spinConfig.SpinStopDelay));
                ret.Add(new FuncAction(() => engine.Stop(closureReel1, viewReels[closureReel1])));
                
                var index1 = ret.Count;

                // Once action is false, no anticipator is checked on this or any later reel, but
                // delays and stops are still added.
                for (var anticipatorNum = 0; anticipatorNum < config.AnticipationIcons.Length && action!=false; anticipatorNum++)
                {
                    if (wasAnticipated[anticipatorNum] || Array.IndexOf(config.AnticipationReels[anticipatorNum], closureReel) == -1)
                        continue;
                   
                    var closureAnticipator = anticipatorNum;

                    lastAnticipationPosition[closureAnticipator]++;

                    // If this anticipator already has MinIconsForWin - 1 hits before this reel,
                    // the reel waits ContinueDurationAnticipating instead of SpinStopDelay.
                    // Example: with MinIconsForWin 3, every reel after the second hit gets the
                    // longer delay.
                    if (anticipatorStarted[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
                    {
                        ret[index] = Delay(config.ContinueDurationAnticipating);
                    }

                    var currentIndex = config.AnticipationIcons[closureAnticipator];

                    if ((viewReels[closureReel].Contains(currentIndex)) || (viewReels[closureReel].Contains(additionalAnticipationIcon)))
                    {
                        anticipatorStarted[closureAnticipator]++;

                        // The hit that reaches exactly MinIconsForWin - 1 sets up acceleration
                        // once: after this reel stops, every later reel is sped to
                        // AnticipatedSpinSpeed over AcceleratedDuration. Example: with
                        // MinIconsForWin 3, a second hit on reel 1 accelerates reels 2 onward.
                        if (anticipatorStarted[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
                        {
                            var acceleratedDelay = new List<AbstractIntervalAction>
                            {
                                Spin.WaitForStopReel(engine, closureReel),
                                Sounds.Play(sounds.GetReelAccelerationSound()),
                                new FuncAction(() =>
                                {
                                    for (var reelNext = closureReel1 + 1; reelNext < engine.ReelConfig.ReelCount; reelNext++)
                                    {
                                        engine.ChangeVelocity(reelNext, velocity, config.AcceleratedDuration);
                                    }
                                }, false)
                            };
                            // Inserted at index1 rather than appended so that it runs ahead of the
                            // actions appended for this reel. index stays valid because it lies
                            // before the insertion point.
                            ret.Insert(index1, new SequenceAction(acceleratedDelay, true));
                        }
                        else
                        {
                            ret.Add(Spin.WaitForStopReel(engine, closureReel));
                        }

                        var iconIndex = currentIndex;
                        // Searches for the primary icon only, so a reel matched only through the
                        // additional icon passes position -1.
                        var iconPosition = viewReels[closureReel].FindIndex(x => x == iconIndex);
                        
                        ret.Add(new ParallelAction(
                            new FuncAction(() => anticipatorActivators.Start(
                                new ReelActivatorParameters(closureReel1, iconPosition, iconIndex, closureAnticipator))),
                            Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));
                    }
                    else if (!start)
                    {
                        // A miss while below the run threshold cancels this anticipator. The plan
                        // waits for the reel and stops the acceleration sound, then stops the
                        // activator and anticipator sound on each reel in the anticipator's list
                        // that shows either icon.
                        ret.Add(Spin.WaitForStopReel(engine, closureReel));
                        ret.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
                        // ToList evaluates the query now, so reading the shared loop variable
                        // anticipatorNum here gives this iteration's value.
                        var affectedReels = viewReels.Select((r, i) => new {Reels = r, Index = i})
                            .Where(r => r.Reels.Contains(config.AnticipationIcons[anticipatorNum]) || r.Reels.Contains(additionalAnticipationIcon))
                            .Select(r => r.Index)
                            .ToList();
                        ret.Add(new FuncAction(() =>
                        {
                            foreach (var r in affectedReels)
                                if (Array.IndexOf(config.AnticipationReels[closureAnticipator], r) >= 0)
                                {
                                    anticipatorActivators.Stop(new ReelActivatorParameters(r, closureAnticipator, -1, closureAnticipator));
                                    var sa = sounds.GetAnticipatorSound(r, closureAnticipator);
                                    if (sa != null)
                                    {
                                        sa.Stop();
                                    }
                                }
                        }));
                        wasAnticipated[anticipatorNum] = true;
                    }
                    else
                    {
                        action = false;
                    }
                }
            }

            ret.Add(Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
            ret.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));

            // A one-shot ReelStoped handler removes the stop-sound handler and then itself.
            // Removal therefore happens on the next ReelStoped event after this action runs, not
            // at this point.
            ret.Add(new FuncAction(() =>
            {
                Action<int> stop = null;
                stop = _ =>
                {
                    engine.ReelStoped -= stop;
                    engine.ReelDirectionChange -= playstop;
                };
                engine.ReelStoped += stop;
            }));

            return new SequenceAction(ret, true);
        }
    }
}
