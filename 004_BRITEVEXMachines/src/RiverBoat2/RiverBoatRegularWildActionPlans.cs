/*
 * Builds the action sequences that play win-line sounds and line animations for the regular wild
 * feature, where each entry of the animation data holds lines, icons and wild reels. Sounds and
 * Line each offer a lines-only variant that reads only entry 0 and a variant that receives all
 * entries. Each method gathers actions into a list and returns a SequenceAction, or an EmptyAction
 * when nothing was added. Wild cycle animations go through the optional activator, and the line
 * blink is stretched to match the wild or icon animation length.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    /// <summary>
    ///     Статический класс со списком действий для Регулярного вайлда
    /// </summary>
    public static class RiverBoatRegularWildActionPlans
    {
        #region sounds

        /// <summary>
        /// Sound plans: each gets its sound actions from RegularWildActionPlans.Sounds and only
        /// wraps the result in a sequence.
        /// </summary>
        public static class Sounds
        {
            public static AbstractIntervalAction StartLinesOnlySound(ReelEngine engine,
                ReelsEngine.BaseGame.AnimationLinesData animationData, FastString animation,
                float blinkDuration, int blinkIterations, IReelSoundModel sounds,List<int> wildIcons, bool pauseSpinSound = false)
            {
                var actions = new List<AbstractIntervalAction>();
                // The winning-lines sound is queued only when entry 0 has at least one line;
                // otherwise EmptyAction comes back.
                if (animationData[0].LinesBatch.Count != 0)
                    actions.AddRange(RegularWildActionPlans.Sounds.GetWinningLinesSoundAction(blinkDuration, blinkIterations,
                        sounds, pauseSpinSound));
                if (actions.Count > 0)
                    return new SequenceAction(actions);
                return new EmptyAction();
            }

            public static AbstractIntervalAction StartLineFramesSound(ReelEngine engine,
                ReelsEngine.BaseGame.AnimationLinesData animationData, FastString animation,
                float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons,
                bool pauseSpinSound = false)
            {
                var actions = new List<AbstractIntervalAction>();
                // All entries and the wild icon list are passed through unchanged, so whether
                // anything plays depends only on the returned list.
                actions.AddRange(RegularWildActionPlans.Sounds.GetSingleLinesSoundActionList(engine, animationData, animation, blinkDuration, blinkIterations, wildIcons));
                if (actions.Count > 0)
                    return new SequenceAction(actions);
                return new EmptyAction();
            }
        }

        #endregion

        #region line

        public static class Line
        {
            /// <summary>
            /// Shows every line of entry 0 at once: lines are handed to the renderer, wild cycle
            /// animations start, then the lines blink; with no lines in entry 0, EmptyAction is
            /// returned.
            /// </summary>
            public static AbstractIntervalAction StartLinesOnlyAnimations(ReelEngine engine, IReelsLinesObject renderer,
                ReelsEngine.BaseGame.AnimationLinesData animationData, FastString animation,
                float blinkDuration, int blinkIterations,List<int> wildIcons, IWildEnumerator wildEnumerator,
                List<List<int>> viewReels, IReelAnimationActivator wildActivator = null)
            {
                var duration = 0.0f;
                var blinkAction = ReelsEngine.BaseGame.ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
                var actions = new List<AbstractIntervalAction>();
                if (animationData[0].LinesBatch.Count > 0)
                {
                    actions.Add(ReelsEngine.BaseGame.ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));

                    if ((wildActivator != null) && (animationData[0].Wilds.Count > 0))
                    {
                        // The first entry-0 icon whose drawable is in wildIcons sets the blink
                        // length; with no match, duration stays 0 and the blink keeps its own
                        // length.
                        var wildIconIndex = animationData[0].IconsBatch
                            .FindAll(p => wildIcons.Contains(p.DrawableIndex))
                            .FirstOrDefault();
                        if (wildIconIndex != null)
                        {
                            duration = wildActivator.AnimationDuration(new ReelActivatorParameters(wildIconIndex.Reel,
                                wildIconIndex.Line, wildIconIndex.DrawableIndex, WildActivator.CycleAnimation));
                        }
                        // Runs when the sequence reaches it, not when the plan is built, and
                        // starts the cycle animation on every entry-0 icon on a reel listed in
                        // Wilds; for example, Wilds {2} starts it on all batch icons with Reel 2.
                        actions.Add(new FuncAction(() => //start wild animation
                        {
                            for (int i = 0; i < animationData[0].Wilds.Count; i++)
                            {
                                var wild = animationData[0].Wilds[i];
                                var wildIndexData = animationData[0].IconsBatch.FindAll(p => p.Reel == wild);
                                foreach (var wildData in wildIndexData)
                                {
                                    wildActivator.Start(new ReelActivatorParameters(wildData.Reel, wildData.Line,
                                        wildData.DrawableIndex, WildActivator.CycleAnimation));
                                }
                            }
                        }));
                    }

                    // A positive duration wraps the blink in TimedAction, so the sequence waits
                    // for the wild animation length rather than only the blink.
                    actions.Add(duration > 0.0f
                        ? new TimedAction(blinkAction, duration)
                        : blinkAction);
                }

                if (actions.Count > 0)
                    return new SequenceAction(actions);
                return new EmptyAction();
            }

            /// <summary>
            /// Starts at entry 1, so entry 0 only serves as the previous entry for the first
            /// comparison; with fewer than two entries, EmptyAction is returned.
            /// </summary>
            public static AbstractIntervalAction StartLineFramesAnimations(ReelEngine engine,
                IReelsLinesObject renderer, ReelsEngine.BaseGame.AnimationLinesData animationData, FastString animation,
                float blinkDuration, int blinkIterations,List<int> wildIcons, IWildEnumerator wildEnumerator,
                List<List<int>> viewReels, IReelAnimationActivator wildActivator = null)
            {
                var duration = 0.0f;
                var blinkAction = ReelsEngine.BaseGame.ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
                var actions = new List<AbstractIntervalAction>();
                for (int i = 1; i < animationData.Count; i++)
                {
                    // Reset for each entry so that a long animation in one entry does not stretch
                    // the blink of the next.
                    duration = 0.0f;
                    var prevIconsBatch = new HashSet<ReelsEngine.BaseGame.IconIndex>(animationData[i - 1].IconsBatch);
                    var curIconsBatch = new HashSet<ReelsEngine.BaseGame.IconIndex>(animationData[i].IconsBatch);
                    // After both ExceptWith calls, prevIconsBatch holds the icons leaving this
                    // entry and curIconsBatch the icons entering it; for example, previous {A,B}
                    // and current {B,C} give {A} and {C}, so B's animation is neither stopped nor
                    // restarted. Both differences rely on IconIndex equality.
                    prevIconsBatch.ExceptWith(curIconsBatch);
                    curIconsBatch.ExceptWith(animationData[i - 1].IconsBatch);
                    foreach (var iconIndex in prevIconsBatch)
                    {
                        int indexDrawable = iconIndex.DrawableIndex;
                        if ((wildActivator != null) && wildIcons.Contains(indexDrawable))
                        {
                            int reel = iconIndex.Reel;
                            int line = iconIndex.Line;
                            int wildIndex = 0;
                            int wildPosition = 0;
                            // Index and position are computed while the plan is built, and the
                            // closure below only replays these captured values; the position is
                            // passed as the second argument of ReelActivatorParameters.
                            wildIndex = wildEnumerator.GetIconIndex(iconIndex.DrawableIndex, reel, line, viewReels);
                            wildPosition = wildEnumerator.GetIconPosition(iconIndex.DrawableIndex, reel, line, viewReels);

                            actions.Add(new FuncAction(
                                () =>
                                    wildActivator.Stop(new ReelActivatorParameters(reel,
                                        wildPosition,
                                        wildIndex, WildActivator.CycleAnimation))));
                        }
                    }
                    // Entering wild icons get their cycle animation started, mirroring the stop
                    // calls for leaving icons above.
                    foreach (var iconIndex in curIconsBatch)
                    {
                        int indexDrawable = iconIndex.DrawableIndex;
                        if ((wildActivator != null) && wildIcons.Contains(indexDrawable))
                        {
                            int reel = iconIndex.Reel;
                            int line = iconIndex.Line;
                            int wildIndex = 0;
                            int wildPosition = 0;
                            wildIndex = wildEnumerator.GetIconIndex(iconIndex.DrawableIndex, reel, line, viewReels);
                            wildPosition = wildEnumerator.GetIconPosition(iconIndex.DrawableIndex, reel, line, viewReels);

                            actions.Add(new FuncAction(
                                () =>
                                    wildActivator.Start(new ReelActivatorParameters(reel,
                                        wildPosition,
                                        wildIndex, WildActivator.CycleAnimation))));
                        }
                    }

                    foreach (var iconIndex in animationData[i].IconsBatch)
                    {
                        if (iconIndex.IsAnimated)
                        {
                            var icon = engine.IconModel.Icon(0, iconIndex.DrawableIndex);

                            AbstractIntervalAction iconAnimationAction;
                            // The icon's own animation length, looked up by the animation
                            // parameter, is kept as a running maximum over the entry.
                            if ((icon != null) && icon.Actions.TryGetValue(animation, out iconAnimationAction))
                            {
                                if (iconAnimationAction.Duration > duration)
                                    duration = iconAnimationAction.Duration;
                            }
                            //wild animation start
                            if ((animationData[i].Wilds.Count > 0) && (wildActivator != null))
                            {
                                // When the entry lists wild reels, the cycle length found for the
                                // entry's first wild icon replaces that maximum instead of being
                                // compared with it.
                                var wildIconIndex = animationData[i].IconsBatch
                                    .FindAll(p => wildIcons.Contains(p.DrawableIndex))
                                    .FirstOrDefault();
                                if (wildIconIndex != null)
                                {
                                    duration = wildActivator.AnimationDuration(new ReelActivatorParameters(
                                        iconIndex.Reel, wildIconIndex.Line, wildIconIndex.DrawableIndex,
                                        WildActivator.CycleAnimation));
                                }
                            }

                            // Animated icons loop the "repeated" animation during the blink, even
                            // though their length was measured from the named animation.
                            actions.Add(
                                ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(engine, iconIndex.Reel,
                                    iconIndex.Line, FastString.Make("repeated")));
                        }
                        else if (wildActivator != null)
                        {
                            // Non-animated icons also overwrite duration with a cycle length when
                            // an activator exists, so the last overwriting icon in the batch can
                            // shorten the value.
                            duration = wildActivator.AnimationDuration(new ReelActivatorParameters(iconIndex.Reel,
                                iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation));
                        }
                    }

                    actions.Add(ReelsEngine.BaseGame.ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
                    // The blink waits for the computed duration. After it, "repeated" is stopped
                    // on every icon of the entry and the lines are cleared, so the next entry
                    // starts from an empty renderer.
                    actions.Add(duration > 0.0f
                        ? new TimedAction(blinkAction, duration)
                        : blinkAction);

                    foreach (var iconIndex in animationData[i].IconsBatch)
                    {
                        actions.Add(
                            ReelsEngine.BaseGame.ActionPlans.Line.StopAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line,
                                "repeated"));
                    }

                    actions.Add(ReelsEngine.BaseGame.ActionPlans.Line.ClearLines(renderer));
                }
                if (actions.Count > 0)
                    return new SequenceAction(actions);
                return new EmptyAction();
            }
        }

        #endregion
    }
}
