/*
 * Builds action sequences for spins, sounds and win lines, mostly by forwarding to the base game
 * ActionPlans. The spin helpers hook reel-stop sounds onto engine events for the length of one
 * spin. The sound helpers play the win sound, then one sound for each icon batch, and time each
 * step by blink or icon animation length. The line helper fades the alpha of the drawn lines.
 */
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public static class RegularWildActionPlans
    {
        /// <summary>
        /// Вспомогательные методы для анимации вращения
        /// </summary>
        public static class Spin
        {
            /// <summary>
            /// The sequence first subscribes the stop-sound handler and then runs the base reel
            /// action. That way the handler is attached before any reel changes direction.
            /// </summary>
            public static AbstractIntervalAction ReelAction(ReelEngine engine, IReelSoundModel sounds, int reelsCount, int reelsDelay, Action<int> reelsNumberChange)
            {
                var actions = new List<AbstractIntervalAction>();

                // Plays the reel's stop sound when the engine reports a direction change. A reel
                // with no stop sound is skipped.
                Action<int> playstop = reel =>
                {
                    var sound = sounds.GetStopReelSound(reel);
                    if (sound != null)
                    {
                        sound.Play();
                    }
                };

                // The variable is declared as null first so the lambda can refer to itself and
                // remove itself from SlotsStoped.
                Action unsubscribe = null;
                // Once the slots stop, both handlers are removed. The next spin subscribes again,
                // and handlers from earlier spins never pile up.
                unsubscribe = () =>
                {
                    engine.ReelDirectionChange -= playstop;
                    engine.SlotsStoped -= unsubscribe;
                };

                actions.Add(new FuncAction(() =>
                {
                    engine.ReelDirectionChange += playstop;
                    engine.SlotsStoped += unsubscribe;
                }, true));

                actions.Add(global::ReelsEngine.BaseGame.ActionPlans.Spin.ReelAction(reelsCount, reelsDelay, reelsNumberChange));

                return new SequenceAction(actions);
            }

            public static AbstractIntervalAction WaitForStopReel(ReelEngine engine, int reelNumber) => global::ReelsEngine.BaseGame.ActionPlans.Spin.WaitForStopReel(engine, reelNumber);

            /// <summary>
            /// The reel callback stops each reel on its own column of viewReels. viewReels
            /// therefore needs an entry for every index from 0 to ReelCount - 1. The sequence then
            /// waits until the whole slot has stopped.
            /// </summary>
            public static AbstractIntervalAction RegularSpinStop(ReelEngine engine, int delay, List<List<int>> viewReels, IReelSoundModel sounds)
            {
                var actions = new List<AbstractIntervalAction>
                {
                    ReelAction(engine, sounds, engine.ReelConfig.ReelCount, delay, reel => engine.Stop(reel, viewReels[reel])),
                    global::ReelsEngine.BaseGame.ActionPlans.Spin.WaitForSlotStop(engine)
                };
                return new SequenceAction(actions, true);
            }
        
        }
        
        /// <summary>
        /// Вспомогательные методы для анимации звуков
        /// </summary>
        public static class Sounds
        {
            public static AbstractIntervalAction Play(BaseSoundSceneObject sound) => global::ReelsEngine.BaseGame.ActionPlans.Sounds.Play(sound);
            public static AbstractIntervalAction Stop(BaseSoundSceneObject sound) => global::ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(sound);
            public static AbstractIntervalAction FadeStop(BaseSoundSceneObject sound) => global::ReelsEngine.BaseGame.ActionPlans.Sounds.FadeStop(sound);

            /// <summary>
            /// Entry 0 of animationData is checked for the line batch that starts the win sound.
            /// The icon entries are read from index 1 on, so animationData needs at least one
            /// entry. When no step is produced, an EmptyAction is returned.
            /// </summary>
            public static AbstractIntervalAction StartLineSound(ReelEngine engine,
                AnimationLinesData animationData,
                FastString animation,
                float blinkDuration,
                int blinkIterations,
                IReelSoundModel sounds,
                List<int> wildIcons,
                bool pauseSpinSound = false)
            {
                var actions = new List<AbstractIntervalAction>();
                
                if (animationData[0].LinesBatch.Count != 0)
                {
                    actions.AddRange(GetWinningLinesSoundAction(blinkDuration, blinkIterations, sounds, pauseSpinSound));
                }

                actions.AddRange(GetSingleLinesSoundActionList(engine, animationData, animation, blinkDuration, blinkIterations, wildIcons));

                if (actions.Count > 0)
                {
                    return new SequenceAction(actions);
                }
                return new EmptyAction();
            }

            /// <summary>
            /// The blink is built with a null renderer only to learn its duration. The win sound
            /// plays for that long after the spin sound is paused or stopped.
            /// </summary>
            public static List<AbstractIntervalAction> GetWinningLinesSoundAction(float blinkDuration,
                int blinkIterations, IReelSoundModel sounds, bool pauseSpinSound = false)
            {
                var actions = new List<AbstractIntervalAction>();
                var blinkAction = global::ReelsEngine.BaseGame.ActionPlans.Line.Blink(null, blinkDuration, blinkIterations);
                float actionDuration = blinkAction.Duration;

                actions.Add(pauseSpinSound
                ? global::ReelsEngine.BaseGame.ActionPlans.Sounds.Pause(sounds.GetStartSpinSound())
                : global::ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));

                actions.Add(global::ReelsEngine.BaseGame.ActionPlans.Sounds.Play(sounds.GetWinSound()));

                actions.Add(global::ReelsEngine.BaseGame.ActionPlans.Delay(actionDuration));

                actions.Add(global::ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(sounds.GetWinSound()));

                return actions;
            }

            /// <summary>
            /// For each entry from index 1 with icons, this adds play, delay and stop steps for one
            /// icon sound. Entries with an empty icon batch add nothing.
            /// </summary>
            public static List<AbstractIntervalAction> GetSingleLinesSoundActionList(ReelEngine engine,
                AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, List<int> wildIcons)
            {
                var actions = new List<AbstractIntervalAction>();

                for (int i = 1; i < animationData.Count; i++)
                {
                    if (animationData[i].IconsBatch.Count != 0)
                    {
                        float iconActionDuration = 0;
                        // Takes the longest duration of the given animation among the animated
                        // icons in the batch. Icons that are not animated, or that lack the
                        // animation, do not count.
                        foreach (IconIndex iconInfo in animationData[i].IconsBatch)
                        {
                            if (!iconInfo.IsAnimated) continue;

                            var icon = engine.IconModel.Icon(0, iconInfo.DrawableIndex, true);
                            if (icon == null) continue;
                            AbstractIntervalAction action;
                            if (icon.Actions.TryGetValue(animation, out action) && action.Duration > iconActionDuration)
                            {
                                iconActionDuration = action.Duration;
                            }
                        }
                        // If no icon gave a duration above 0.0001, the blink length is used
                        // instead, so the delay is never zero.
                        iconActionDuration = iconActionDuration > 0.0001f
                            ? iconActionDuration
                            : global::ReelsEngine.BaseGame.ActionPlans.Line.Blink(null, blinkDuration,
                                blinkIterations).Duration;

                        var iconBatchItems = animationData[i].IconsBatch.Select(p => p.DrawableIndex).ToList();
                        // Except also drops duplicates. For example, drawable indices [5, 0, 5]
                        // with wildIcons [0] give [5], and the sound of icon 5 is used. For [0,
                        // 0], diff is empty and the first icon's index, 0, is used.
                        var diff = iconBatchItems.Except(wildIcons).ToList();
                        var value = diff.Count > 0 ? diff[0] : animationData[i].IconsBatch[0].DrawableIndex;

                        var iconSound = engine.IconModel.GetIconSound(value);
                        actions.Add(global::ReelsEngine.BaseGame.ActionPlans.Sounds.Play(iconSound));
                        actions.Add(global::ReelsEngine.BaseGame.ActionPlans.Delay(iconActionDuration));
                        actions.Add(global::ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(iconSound));
                    }
                }

                return actions;
            }
        }
        
        
        /// <summary>
        /// Вспомогательные методы для анимаций линий
        /// </summary>
        public static class Line
        {
            public static AbstractIntervalAction Blink(IReelsLinesObject renderer, float blinkDuration, int iterations) => global::ReelsEngine.BaseGame.ActionPlans.Line.Blink(renderer, blinkDuration, iterations);
            public static AbstractIntervalAction StartAnimationOnIcon(ReelEngine engine, int reelIndex, int lineIndex, FastString animation) => global::ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(engine, reelIndex, lineIndex, animation);
            public static AbstractIntervalAction StopAnimationOnIcon(ReelEngine engine, int reelIndex, int lineIndex, FastString animation = null) => global::ReelsEngine.BaseGame.ActionPlans.Line.StopAnimationOnIcon(engine, reelIndex, lineIndex, animation);
            public static AbstractIntervalAction AddLinesToDraw(IReelsLinesObject renderer, List<ColoringLine> lines) => global::ReelsEngine.BaseGame.ActionPlans.Line.AddLinesToDraw(renderer, lines);
            public static AbstractIntervalAction ClearLines(IReelsLinesObject renderer) => global::ReelsEngine.BaseGame.ActionPlans.Line.ClearLines(renderer);

            /// <summary>
            /// Interpolates alpha from 255 to 0 over blinkDuration and writes it into every
            /// drawable line, keeping the RGB values. At amount 0.5, the value is 255 + (0 - 255) *
            /// 0.5 = 127.5, which the cast turns into 127.
            /// </summary>
            public static AbstractIntervalAction EndBlink(IReelsLinesObject renderer, float blinkDuration)
            {
                Action<byte> action = alpha =>
                {
                    // renderer.DrawableLines is read again on every value change, so lines added
                    // during the fade are faded as well.
                    foreach (ColoringLine line in renderer.DrawableLines)
                    {
                        Color oldColor = line.Color;
                        line.Color = new Color(oldColor.R, oldColor.G, oldColor.B, alpha);
                    }
                };

                var result = new InterpolateAction<byte>().WithParameters(blinkDuration,
                    255,
                    0,
                    (v1, v2, amount) => (byte) (v1 + (v2 - v1)*amount));

                result.ValueChange += action;

                return result;
            }
        }
    }
}
