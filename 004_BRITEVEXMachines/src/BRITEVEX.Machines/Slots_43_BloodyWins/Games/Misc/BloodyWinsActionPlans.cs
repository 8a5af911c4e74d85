/*
 * Builds, ahead of play, the action sequences that present line wins. One sequence draws and
 * blinks win lines while driving icon and wild animations. The other plays the matching win
 * sounds. Both walk the same AnimationLinesData, treating item 0 as an opening step and each later
 * item as a step of its own. A step lasts as long as its longest icon animation, unless a
 * wild-activator duration above Precision replaces it, and it falls back to the blink's length
 * otherwise. Activator Start and Stop calls are wrapped in FuncActions, so they run only when the
 * returned sequence reaches them.
 */
namespace BRITEVEX.Machines.Slots.Games.Game43
{
    using System.Collections.Generic;
    using System.Linq;
    using Evtero;
    using Evtero.Actions;
    using Evtero.Scene;
    using ReelsEngine;
    using ReelsEngine.BaseGame;
    using ReelsEngine.ReelsSceneObjects;

    /// <summary>
    /// Precision is the threshold at or below which a duration counts as none, so the step uses the
    /// blink instead of a wild-activator time.
    /// </summary>
    internal static class BloodyWinsActionPlans
    {
        // ReSharper disable once InconsistentNaming
        private const float Precision = 0.0001f;

        /// <summary>
        /// StartLineAnimations returns a sequence that first shows item 0: it draws its lines,
        /// starts the cycle animation on its wild reels and blinks. Then, for each later item, it
        /// stops wilds left from the previous item, starts the current wilds, starts "repeated" on
        /// animated icons, draws and blinks the lines, and finally stops the icons and clears the
        /// lines. animationData needs at least one item, because item 0 is read unconditionally. A
        /// null wildActivator drops all wild handling. EmptyAction comes back only for a single
        /// item with no lines.
        /// </summary>
        public static class Line
        {
            // ReSharper disable once CognitiveComplexity
            public static AbstractIntervalAction StartLineAnimations(
                ReelEngine engine,
                IReelsLinesObject renderer,
                AnimationLinesData animationData,
                FastString animation,
                float blinkDuration,
                int blinkIterations,
                List<int> wildIcons,
                IWildEnumerator wildEnumerator,
                List<List<int>> viewReels,
                IReelAnimationActivator wildActivator = null)
            {
                // Steps are collected in order and run one after another by the SequenceAction
                // built at the end.
                var actions = new List<AbstractIntervalAction>();

                // Holds item 0's wild duration; zero means the blink runs at its own length.
                var duration = 0f;
                // Built once and reused as the blinking part of every step.
                var blink = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
                // An item 0 without lines adds nothing, and the walk goes straight to item 1.
                if (animationData[0].LinesBatch.Count > 0)
                {
                    actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));

                    if (wildActivator != null && animationData[0].Wilds.Count > 0)
                    {
                        // The first batch icon whose drawable is a wild icon sets the step length;
                        // FirstOrDefault gives null when there is none, leaving duration at zero.
                        var iconIndex = animationData[0].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                        if (iconIndex != null)
                        {
                            duration = wildActivator.AnimationDuration(
                                new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation)
                            );
                        }
                        // Wilds is matched against icon reels here. Every batch icon lying on one
                        // of those reels gets the cycle animation, whether or not its drawable is
                        // a wild icon.
                        actions.Add(new FuncAction(() =>
                        {
                            for (var i = 0; i < animationData[0].Wilds.Count; i++)
                            {
                                var wild = animationData[0].Wilds[i];
                                var iconIndexes = animationData[0].IconsBatch.FindAll(p => p.Reel == wild);
                                foreach (var item in iconIndexes)
                                {
                                    wildActivator.Start(
                                        new ReelActivatorParameters(item.Reel, item.Line, item.DrawableIndex, WildActivator.CycleAnimation));
                                }
                            }
                        }));
                    }
                    // With a positive wild duration, the blink is paired with that duration in a
                    // TimedAction; otherwise the bare blink is added.
                    actions.Add(duration > 0 ? new TimedAction(blink, duration) : blink);
                }
                // Each later item is one step: wild stops and starts come first, then icon
                // animations, lines and blink, then cleanup, so every step ends with no lines
                // drawn.
                for (var i = 1; i < animationData.Count; i++)
                {
                    // Reset so the previous step's length does not carry over.
                    duration = 0f;

                    // Both batches are copied into new sets, so the set operations below leave
                    // animationData untouched.
                    var notAnimatedAndWilds = new HashSet<IconIndex>(animationData[i - 1].IconsBatch);
                    var realAnimatedIcons = new HashSet<IconIndex>(animationData[i].IconsBatch);

                    // Now holds icons of the previous step that are absent from this one; for
                    // example, previous {A,B} and current {B,C} give {A}. The wild icons among
                    // them get a Stop.
                    notAnimatedAndWilds.ExceptWith(realAnimatedIcons);
                    realAnimatedIcons.ExceptWith(notAnimatedAndWilds);

                    // Each select wraps the previous anonymous value in a new one named a. So in
                    // the final select, a.a.a.a.reel walks back to the reel, while a.a.wildIndex
                    // and a.wildPosition are the two enumerator results. The where on
                    // wildActivator yields nothing when it is null. The enumerator calls run now,
                    // as AddRange enumerates; only Stop waits for its FuncAction.
                    actions.AddRange(
                        from wild in notAnimatedAndWilds
                        where wildActivator != null
                        select new
                        {
                            wild,
                            drawableIndex = wild.DrawableIndex
                        } into a
                        where wildIcons.Contains(a.drawableIndex)
                        select new
                        {
                            a,
                            reel = a.wild.Reel
                        } into a
                        select new
                        {
                            a,
                            line = a.a.wild.Line
                        } into a
                        select new
                        {
                            a,
                            wildIndex = wildEnumerator.GetIconIndex(a.a.a.wild.DrawableIndex, a.a.reel, a.line, viewReels)
                        } into a
                        select new
                        {
                            a,
                            wildPosition = wildEnumerator.GetIconPosition(a.a.a.a.wild.DrawableIndex, a.a.a.reel, a.a.line, viewReels)
                        } into a
                        select new FuncAction(() => wildActivator.Stop(
                            new ReelActivatorParameters(a.a.a.a.reel, a.wildPosition, a.a.wildIndex, WildActivator.CycleAnimation)
                            )));

                    // Same chain as above, run over the current batch, starting the cycle
                    // animation where the one above stops it.
                    actions.AddRange(
                        from wild in realAnimatedIcons
                        where wildActivator != null
                        select new
                        {
                            wild,
                            drawableIndex = wild.DrawableIndex
                        } into a
                        where wildIcons.Contains(a.drawableIndex)
                        select new
                        {
                            a,
                            reel = a.wild.Reel
                        } into a
                        select new
                        {
                            a,
                            line = a.a.wild.Line
                        } into a
                        select new
                        {
                            a,
                            wildIndex = wildEnumerator.GetIconIndex(a.a.a.wild.DrawableIndex, a.a.reel, a.line, viewReels)
                        } into a
                        select new
                        {
                            a,
                            wildPosition = wildEnumerator.GetIconPosition(a.a.a.a.wild.DrawableIndex, a.a.a.reel, a.a.line, viewReels)
                        } into a
                        select new FuncAction(() => wildActivator.Start(
                            new ReelActivatorParameters(a.a.a.a.reel, a.wildPosition, a.a.wildIndex, WildActivator.CycleAnimation)
                            )));

                    // Keeps the wild duration once found, because the non-animated branch below
                    // overwrites duration.
                    var animationDurationFix = 0f;
                    // Once set, later animated icons skip the duration lookups but still get
                    // "repeated" started.
                    var isWildAnimationRunning = false;

                    foreach (var iconIndex in animationData[i].IconsBatch)
                    {
                        if (iconIndex.IsAnimated)
                        {
                            if (!isWildAnimationRunning)
                            {
                                // The icon's action named by the animation parameter only supplies
                                // a length; the icon itself is started with "repeated" below.
                                var icon = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
                                // Keeps the longest length seen: icons of 0.8 and 1.2 give 1.2.
                                if (icon != null && icon.Actions.TryGetValue(animation, out AbstractIntervalAction anim) && anim.Duration > duration)
                                {
                                    duration = anim.Duration;
                                }

                                if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                                {
                                    // Combines the first wild icon of the batch with the current
                                    // icon's reel. The resulting wild duration replaces the
                                    // maximum found so far.
                                    var wildIndex = animationData[i].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                                    if (wildIndex != null)
                                    {
                                        duration = wildActivator.AnimationDuration(
                                            new ReelActivatorParameters(iconIndex.Reel, wildIndex.Line, wildIndex.DrawableIndex, WildActivator.CycleAnimation));
                                        // A duration at or below Precision leaves the flag false,
                                        // so the next animated icon repeats both lookups.
                                        isWildAnimationRunning = duration > BloodyWinsActionPlans.Precision;
                                        if (isWildAnimationRunning)
                                        {
                                            animationDurationFix = duration;
                                        }
                                    }
                                }
                            }
                            actions.Add(ActionPlans.Line.StartAnimationOnIcon(
                                            engine, iconIndex.Reel, iconIndex.Line, FastString.Make("repeated"))
                                       );
                        }
                        else
                        {
                            if (wildActivator != null)
                            {
                                // For a non-animated icon, the activator's duration overwrites the
                                // step length, so the last such icon decides it unless a wild
                                // duration was saved.
                                duration = wildActivator.AnimationDuration(
                                    new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation));
                            }
                        }
                    }
                    // For example, if a wild duration of 2.0 was saved and a later non-animated
                    // icon set 0.5, the step still uses 2.0.
                    duration = isWildAnimationRunning ? animationDurationFix : duration;
                    actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
                    // Later steps compare against Precision, while item 0 compares against zero.
                    actions.Add(duration > Precision ? new TimedAction(blink, duration) : blink);
                    // Stop goes to every icon of the batch, including non-animated ones that were
                    // never started.
                    actions.AddRange(animationData[i].IconsBatch.Select(iconIndex => ActionPlans.Line.StopAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, "repeated")));
                    // Clearing after the blink means the next step draws only its own lines.
                    actions.Add(ActionPlans.Line.ClearLines(renderer));
                }
                return actions.Count > 0 ? new SequenceAction(actions) : (AbstractIntervalAction)new EmptyAction();
            }
        }

        /// <summary>
        /// StartLineSound builds the sound timeline for the same items. It stops the spin start
        /// sound, then plays the win sound for item 0's step. For each later item, it plays the
        /// sound of the item's first animated non-wild icon for the step's length and then stops
        /// it. Lengths come from the same icon-model lookups, but wild durations go through
        /// TryGetWildAnimDuration. When nothing exceeds Precision, the blink's own length is used.
        /// </summary>
        public static class Sounds
        {
            // ReSharper disable once CognitiveComplexity
            public static AbstractIntervalAction StartLineSound(ReelEngine engine,
                                                                AnimationLinesData animationData,
                                                                FastString animation,
                                                                float blinkDuration,
                                                                int blinkIterations,
                                                                IReelSoundModel sounds,
                                                                List<int> wildIcons,
                                                                IWildEnumerator wildEnumerator,
                                                                List<List<int>> viewReels,
                                                                IReelAnimationActivator wildActivator = null)
            {
                // The spin start sound is stopped before any win sound plays.
                var actions = new List<AbstractIntervalAction>
                {
                    ActionPlans.Sounds.Stop(sounds.GetStartSpinSound())
                };

                if (animationData[0].LinesBatch.Count != 0)
                {
                    var duration = 0f;
                    if (wildActivator != null && animationData[0].Wilds.Count > 0)
                    {
                        var iconIndex = animationData[0].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                        if (iconIndex != null)
                        {
                            duration = wildActivator.AnimationDuration(
                                    new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation));
                        }
                    }
                    actions.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));
                    // Blink is built with a null renderer only to read its Duration, so the win
                    // sound lasts as long as a plain blink when no wild length is known.
                    actions.Add(ActionPlans.Delay(duration > 0 ? duration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration));
                    actions.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
                }
                for (var i = 1; i < animationData.Count; i++)
                {
                    var duration = 0f;
                    var animationDurationFix = 0f;
                    // Stays -1 when the batch has no animated non-wild icon, and that -1 is then
                    // passed to GetIconSound.
                    var drawableIndex = -1;
                    var isWildAnimationRunning = false;

                    foreach (var iconIndex in animationData[i].IconsBatch)
                    {
                        if (iconIndex.IsAnimated)
                        {
                            if (!isWildAnimationRunning)
                            {
                                var icon = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
                                if (icon != null && icon.Actions.TryGetValue(animation, out AbstractIntervalAction anim) && anim.Duration > duration)
                                {
                                    duration = anim.Duration;
                                }

                                if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                                {
                                    // The out argument overwrites duration even when the result is
                                    // false, so the item's icon maximum is replaced whenever the
                                    // item has wilds and an activator.
                                    isWildAnimationRunning = TryGetWildAnimDuration(animationData[i], wildIcons, wildEnumerator, viewReels,
                                                                                    iconIndex, wildActivator, out duration);
                                    if (isWildAnimationRunning)
                                    {
                                        animationDurationFix = duration;
                                    }
                                }
                            }
                            if (drawableIndex == -1)
                            {
                                // A wild icon never chooses the sound; the first animated non-wild
                                // icon does.
                                if (!wildIcons.Any(wildIcon => wildIcon == iconIndex.DrawableIndex))
                                {
                                    drawableIndex = iconIndex.DrawableIndex;
                                }
                            }
                        }
                        else
                        {
                            // Non-animated icons query too, unguarded by the flag. This assignment
                            // can set the flag back to false, while animationDurationFix keeps any
                            // earlier value.
                            if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                            {
                                isWildAnimationRunning = TryGetWildAnimDuration(animationData[i], wildIcons, wildEnumerator, viewReels,
                                                                                iconIndex, wildActivator, out duration);
                                if (isWildAnimationRunning)
                                {
                                    animationDurationFix = duration;
                                }
                            }
                        }
                    }
                    // If the flag is false and duration is at or below Precision, for example 0,
                    // the step takes the blink's length.
                    duration = isWildAnimationRunning ? animationDurationFix :
                               duration > BloodyWinsActionPlans.Precision ? duration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration;
                    // The sound is looked up once per step and stopped after the delay, so
                    // consecutive steps do not overlap.
                    var sound = engine.IconModel.GetIconSound(drawableIndex);
                    actions.Add(ActionPlans.Sounds.Play(sound));
                    actions.Add(ActionPlans.Delay(duration));
                    actions.Add(ActionPlans.Sounds.Stop(sound));
                }

                return actions.Count > 0 ? new SequenceAction(actions) : (AbstractIntervalAction)new EmptyAction();
            }

            /// <summary>
            /// Returns false with durationAnim 0 when the batch holds no wild icon. Otherwise it
            /// resolves an index for the wild icon at the given icon's reel and line, and reports
            /// whether the activator's duration exceeds Precision.
            /// </summary>
            private static bool TryGetWildAnimDuration(AnimationLinesDataItem dataItem, IEnumerable<int> wildIcons, IWildEnumerator wildEnumerator,
                                                       List<List<int>> viewReels, IconIndex iconIndex, IReelAnimationActivator wildActivator,
                                                       out float durationAnim)
            {
                var wildIcon = -1;
                durationAnim = 0f;
                // The loop keeps the last match: with wild icons {10, 11} and batch drawables 3,
                // 10, 11, wildIcon ends as 11.
                foreach (var icon in dataItem.IconsBatch.Where(icon => wildIcons.Any(wild => wild == icon.DrawableIndex)))
                {
                    wildIcon = icon.DrawableIndex;
                }
                if (wildIcon == -1)
                {
                    return false;
                }
                // The reel and line come from the icon passed in, not from the wild icon found
                // above.
                var ind = wildEnumerator.GetIconIndex(wildIcon, iconIndex.Reel, iconIndex.Line, viewReels);
                durationAnim = wildActivator.AnimationDuration(
                        new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, ind, WildActivator.CycleAnimation));
                return durationAnim > BloodyWinsActionPlans.Precision;
            }
        }
    }
}
