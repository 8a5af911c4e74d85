/*
 * Builds the reel action sequences for this game: starting a spin, stopping it with anticipation,
 * and animating scatter and line wins. The start plan reads the state machine's current response
 * so the looping spin sound plays only when RespinCount is zero. The stop plan fades that sound
 * after the reels stop, and the scatter plan stops it when no numbered line won.
 * AnticipationSpinStop counts how many leading reels hold icon 1 or 14, then assembles per-reel
 * delay, stop, wait, sound and anticipator actions in one list, patching earlier entries by saved
 * index as later conditions become known. It subscribes a stop-sound handler to
 * ReelDirectionChange at the start of the sequence and removes it at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.Storyboard;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.Lines;
using ReelsEngine.ReelNet.Model;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    /// <summary>
    /// Extends the regular wild plan builder with a respin-aware spin start and with anticipation
    /// keyed to a run of leading reels.
    /// </summary>
    internal class AliceReturnActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Read only when a start plan is built, to pick the start sound.
        /// </summary>
        private readonly GameStateMachine<SpinResponseEx> _stateMachine;

        public AliceReturnActionPlanBuilder(ReelEngine engine, ILineModel lineModel,
            IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator,
            List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator,
            GameStateMachine<SpinResponseEx> stateMachine)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator,
                wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _stateMachine = stateMachine;
        }

        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds,
            IAnticipationConfig anticipatorConfig)
        {
            // Anticipator animations and win lines are cleared before the reels start moving. The
            // RespinCount check runs when the plan is built, so a respin (count above zero) gets
            // an EmptyAction in place of the looping sound.
            return new SequenceAction(
                BuildStopAnticipatorAnimations(anticipatorConfig),
                ActionPlans.Line.ClearLines(lineRenderer),
                _stateMachine.MakeRequest.CurrentResponse.RespinCount == 0
                    ? ActionPlans.Sounds.PlayLooping(sounds.GetStartSpinSound())
                    : new EmptyAction(),
                ActionPlans.Spin.SpinStart(engine, config.SpinStartDelay,
                    new Vector2D(0, config.SpinSpeed), config.AccelerationDuration));
        }

        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels,
            IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            // The reels are stopped first, and the looping start sound fades only after the whole
            // stop sequence has finished.
            var actions = new List<AbstractIntervalAction>
            {
                AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
            };
            return new SequenceAction(actions, true);
        }

        /// <summary>
        /// Produces two batches that are animated together: the first holds every win line with a
        /// nonzero LineIndex, the second outlines each icon of the first scatter win.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines,
            List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var lineBatch = new AnimationLinesData();
            var firstLineBatch = new AnimationLinesDataItem();
            // LineIndex 0 marks non-line wins here; line N maps to line model entry N-1, so
            // LineIndex 3 fetches GetLine(2).
            foreach (var winLine in winLines.Where(p => p.LineIndex != 0))
            {
                firstLineBatch.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
            }

            // When no numbered line won, the looping start sound is stopped below before the
            // animation begins.
            var lineNotApeared = firstLineBatch.LinesBatch.Count == 0;
            lineBatch.Add(firstLineBatch);
            var secondLineBatch = new AnimationLinesDataItem();
            // Icon indexes are flat row-major positions over reelCount columns: with 5 reels,
            // index 7 is reel 7 % 5 = 2, row 7 / 5 = 1. Only the first icon of each LineIndex-0
            // win is checked against ScatterIcons.
            var scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0 &&
                ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
            
            if (scatterLine != null && scatterLine.IconsIndexes != null)
            {
                foreach (var scatterIcon in scatterLine.IconsIndexes)
                {
                    var currReelIndex = scatterIcon % reelCount;
                    var currSymbolIndex = scatterIcon / reelCount;
                    var currIcon = viewReels[currReelIndex][currSymbolIndex];
                    secondLineBatch.IconsBatch.Add(new IconIndex(currReelIndex, currSymbolIndex, currIcon));
                    // Every scatter outline reuses the color of the first vertex of line model
                    // entry 0, so the scatter frames match that line's color.
                    var zeroLineColor = lineModel.GetLine(0).Line.Vertices[0].Color;
                    secondLineBatch.LinesBatch.Add(new ColoringLine(zeroLineColor,
                        lineModel.GetSymbolBoundLine(scatterIcon).Line));
                }
            }

            // The second batch is added even when it is empty, so lineBatch always holds two
            // items.
            lineBatch.Add(secondLineBatch);

            var actions = new List<AbstractIntervalAction>();
            if (lineNotApeared)
            {
                actions.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            }
            // Line visuals and line sounds run in parallel from the same batch data, so both
            // follow the same two-batch timing.
            actions.Add(new ParallelAction(
                ActionPlans.Line.StartLineAnimations(engine, lineRenderer, lineBatch, animationName,
                    config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                RegularWildActionPlans.Sounds.StartLineSound(engine, lineBatch, animationName, config.BlinkDuration,
                    config.BlinkIterations, sounds, WildIcons)));
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Builds the anticipated stop. Each reel gets a stop delay and a stop call, then each
        /// anticipator either starts anticipation on it (accelerating later reels when one icon
        /// short of a win) or is cancelled when the run is broken and no win sound is due.
        /// </summary>
        private static AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels,
            IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators,
            IReelSoundModel sounds)
        {
            var winsCount = new int[config.AnticipationIcons.Length];
            // Per-anticipator state indexed like config.AnticipationIcons: iconCount counts
            // leading-run reels holding the icon, and stopAnticipators marks cancelled
            // anticipators so later reels skip them.
            var iconCount = new int[config.AnticipationIcons.Length];
            var stopAnticipators = new bool[config.AnticipationIcons.Length];
            var actions = new List<AbstractIntervalAction>();
            var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);

            // winlength is the number of consecutive reels from the left that each hold icon 1 or
            // 14 anywhere; the scan ends at the first reel with neither. Reels [1,5],[14],[3] give
            // 2.
            int winlength = 0;

            foreach (var reel in viewReels)
            {
                bool iconFound = false;
                foreach (var icon in reel)
                {
                    if (icon == 1 || icon == 14)
                    {
                        winlength++;
                        iconFound = true;

                        break;
                    }
                }

                if (!iconFound)
                {
                    break;
                }
            }

            // Only MinIconsForWin[0] is used here, so the win-sound decision follows the first
            // anticipator's threshold whatever the others are.
            var playWinSound = winlength >= config.MinIconsForWin[0];

            // Plays the reel's stop sound when the engine reports a direction change; a null sound
            // is skipped.
            Action<int> playstop = reel => {
                var stopSound = sounds.GetStopReelSound(reel);
                if (stopSound != null)
                {
                    stopSound.Play();
                }
                };

            // Subscribed inside the sequence at run time and unsubscribed by its last action, so
            // the handler stays attached only while this stop plan runs.
            actions.Add(new FuncAction(() => engine.ReelDirectionChange += playstop));


            // Casts the engine's icon model to this game's type; plan building throws
            // InvalidCastException if a different model is installed.
            var symbols = ((AliceReturnIconModel)engine.IconModel).Symbols;
            // Holds icon objects already sent "twink", so each gets that event once and is reset
            // to "default" at the end.
            var playedIcons = new List<SceneObject>(viewReels.Count);


            for (var closureReel = 0; closureReel < viewReels.Count; closureReel++)
            {
                // A per-iteration copy, so lambdas that run later capture this reel and not the
                // final loop counter.
                var closureReel1 = closureReel;
                // Saved index of this reel's delay, so it can be replaced by the longer
                // anticipating delay once an anticipator nears its threshold.
                var stopDelayIndex = actions.Count;
                actions.Add(ActionPlans.Delay(spinConfig.SpinStopDelay));
                Action stopper = () => engine.Stop(closureReel1, viewReels[closureReel1]);
                actions.Add(new FuncAction(stopper));

                // Insertion point ahead of this reel's anticipator actions, used to place an
                // acceleration sequence before them.
                var animationStartStopIndex = actions.Count;
                // True for reels inside the leading run of icon 1 or 14 counted above.
                var currentReelIsAnticipatedReel = closureReel < winlength;

                for (var anticipatorNum = 0; anticipatorNum < config.AnticipationIcons.Length; anticipatorNum++)
                {
                    // Skips cancelled anticipators and reels not listed in that anticipator's
                    // AnticipationReels.
                    if (stopAnticipators[anticipatorNum] ||
                        Array.IndexOf(config.AnticipationReels[anticipatorNum], closureReel) == -1)
                    {
                        continue;
                    }

                    var closureAnticipator = anticipatorNum;
                    winsCount[closureAnticipator]++;
                    if (currentReelIsAnticipatedReel)
                    {
                        // Fetches this reel's icon object for the first symbol whose Index is 1 or
                        // 14; First throws if Symbols holds neither.
                        var iconSceneObject =
                            engine.IconModel.Icon(closureReel,
                                symbols.First(s => s.Index == 1 || s.Index == 14).ComplexIndex).Components.All[0] as SceneObject;
                        if (iconSceneObject != null && !playedIcons.Contains(iconSceneObject))
                        {
                            playedIcons.Add(iconSceneObject);
                            actions.Add(new FuncAction(() => iconSceneObject.PostStateMachineEvent("twink")));
                        }

                        // Compared before this reel's increment below: with MinIconsForWin 3, the
                        // longer delay applies once two earlier reels have counted the icon.
                        if (iconCount[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
                        {
                            actions[stopDelayIndex] = ActionPlans.Delay(config.ContinueDurationAnticipating);
                        }
                    }

                    if (viewReels[closureReel].Contains(config.AnticipationIcons[anticipatorNum]) &&
                        currentReelIsAnticipatedReel)
                    {
                        iconCount[closureAnticipator]++;
                        // Exactly one short of the threshold: with MinIconsForWin 3 this fires on
                        // the second counted reel and, after it stops, speeds every later reel to
                        // AnticipatedSpinSpeed.
                        if (iconCount[closureAnticipator] == config.MinIconsForWin[closureAnticipator] - 1)
                        {
                            var stopperSequence = new List<AbstractIntervalAction>
                            {
                                ActionPlans.Spin.WaitForStopReel(engine, closureReel),
                                ActionPlans.Sounds.Play(sounds.GetReelAccelerationSound()),
                                new FuncAction(() =>
                                {
                                    for (var nextReel = closureReel1 + 1; nextReel < engine.ReelConfig.ReelCount; nextReel++)
                                    {
                                        engine.ChangeVelocity(nextReel, velocity, config.AcceleratedDuration);
                                    }
                                }, false)
                            };
                            // Inserted at the saved index so the wait and acceleration run before
                            // this reel's anticipator start and any actions added after it.
                            actions.Insert(animationStartStopIndex,
                                new SequenceAction(stopperSequence, true));
                        }
                        else
                        {
                            actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                        }
                        // Anticipator icon 14 is passed to the activator as 1, so the activator
                        // receives 1 for either.
                        var icon = config.AnticipationIcons[closureAnticipator];
                        if (icon == 14)
                        {
                            icon = 1;
                        }
                        actions.Add(new ParallelAction(
                            new FuncAction(() => anticipatorActivators.Start(
                                new ReelActivatorParameters(closureReel1, closureAnticipator, icon, closureAnticipator))),
                            ActionPlans.Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));
                    }
                    else if (!playWinSound)
                    {
                        // Reached when the reel lacks the icon or lies outside the leading run and
                        // the run is too short for a win: once this reel stops, the acceleration
                        // sound is stopped and this anticipator's animation and sound end on its
                        // affected reels.
                        actions.Add(ActionPlans.Spin.WaitForStopReel(engine, closureReel));
                        actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
                        // Computed at build time from the final view: the indexes of every reel
                        // that contains this anticipator's icon.
                        var affectedReels = viewReels.Select((r, i) => new { Reels = r, Index = i })
                            .Where(r => r.Reels.Contains(config.AnticipationIcons[anticipatorNum]))
                            .Select(r => r.Index)
                            .ToList();

                        actions.Add(new FuncAction(() =>
                        {
                            foreach (var reel in affectedReels)
                            {
                                if (Array.IndexOf(config.AnticipationReels[closureAnticipator], reel) >= 0)
                                {
                                    anticipatorActivators.Stop(
                                        new ReelActivatorParameters(reel, closureAnticipator, -1,
                                                closureAnticipator));
                                    var anticipatorSound = sounds.GetAnticipatorSound(reel, closureAnticipator);
                                    if (anticipatorSound != null)
                                    {
                                        anticipatorSound.Stop();
                                    }
                                }
                            }
                        }));

                        // Marks the anticipator cancelled so no later reel adds actions for it.
                        stopAnticipators[anticipatorNum] = true;
                    }
                }
            }
            
            // Waits for the last reel, so the acceleration sound and the icon states are reset
            // only after every reel has landed.
            actions.Add(ActionPlans.Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
            actions.Add(ActionPlans.Sounds.Stop(sounds.GetReelAccelerationSound()));
            foreach (var icon in playedIcons)
            {
                // Returns each twinkled icon to its "default" state.
                actions.Add(new FuncAction(() => icon.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")))));
            }

            actions.Add(new FuncAction(() => engine.ReelDirectionChange -= playstop));

            return new SequenceAction(actions, true);
        }
    }
}
