/*
 * Builds the action sequences that show winning lines and play their sounds, on top of the
 * expanding-wild plan builder it extends. Each override only appends actions to the caller's list,
 * so the order of the Add calls is the playback order. The animation and sound overrides work out
 * a hold time from the same sources: first the wild activator's cycle duration, then the duration
 * cached from icon 3. That cached duration replaces everything else whenever any list in viewReels
 * holds drawable index 3. With no positive time, they fall back to the blink's own length.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game47
{
    internal class LoveInVeniceActionPlanBuilder : OldExpandingWildActionPlanBuilder
    {
        /// <summary>
        /// Drawable index used as the regular wild; if it appears anywhere in viewReels, it decides
        /// the hold time in every override.
        /// </summary>
        private const int RegularWildIconIndex = 3;

        /// <summary>
        /// Cached once from the action stored under the empty name for icon 3 (first argument 0),
        /// so the overrides don't look the icon up on each win.
        /// </summary>
        private readonly float _regularWildAnimationDuration;

        public LoveInVeniceActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName,
            IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _regularWildAnimationDuration = engine.IconModel.Icon(0, RegularWildIconIndex).Actions[FastString.Empty].Duration;
        }
        public override void ProcessWinningLinesAnimations(List<AbstractIntervalAction> actions, AbstractIntervalAction blinkAction, IReelsLinesObject renderer,
            AnimationLinesDataItem animationDataItem, FastString animation, float blinkDuration, int blinkIterations, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
        {
            // Stays 0 unless a wild or icon 3 supplies a time, in which case the blink below is
            // queued unwrapped.
            var animationDuration = 0f;

            // Queued first so the lines are drawn before the blink action runs.
            actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationDataItem.LinesBatch));

            if (wildActivator != null && animationDataItem.Wilds.Count > 0)
            {
                // First batch icon whose drawable index is in wildIcons. If there is none, the
                // duration stays 0, but the wild animations below are still started.
                var wildIcon = animationDataItem.IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                if (wildIcon != null)
                {
                    var parameters = new ReelActivatorParameters(wildIcon.Reel, wildIcon.Line,
                        wildIcon.DrawableIndex, WildActivator.CycleAnimation);
                    animationDuration = wildActivator.AnimationDuration(parameters);
                }

                // Wrapped in a FuncAction so the wild animations start when the plan reaches this
                // point, not while it is being built. Here Wilds holds reel numbers, and every
                // batch icon on such a reel gets the cycle animation.
                actions.Add(new FuncAction(() =>
                {
                    foreach (var wld in animationDataItem.Wilds)
                    {
                        // Per-iteration copy, so each FindAll lambda compares against its own
                        // reel.
                        var wld1 = wld;

                        var wilds = animationDataItem.IconsBatch.FindAll(p => p.Reel == wld1);
                        foreach (var w in wilds)
                        {
                            var parameters = new ReelActivatorParameters(w.Reel, w.Line, w.DrawableIndex, WildActivator.CycleAnimation);
                            wildActivator.Start(parameters);
                        }
                    }
                }));
            }

            // Overrides the wild activator time: when both apply, icon 3's cached duration wins.
            if (viewReels.Any(line => line.Contains(RegularWildIconIndex)))
            {
                animationDuration = _regularWildAnimationDuration;
            }

            // A positive time stretches the blink to that length; for example, a 2.5 s wild cycle
            // yields a 2.5 s TimedAction. Otherwise the blink keeps its own duration.
            actions.Add(animationDuration > 0
                ? (AbstractIntervalAction)new TimedAction(blinkAction, animationDuration)
                : blinkAction);
        }

        public override void ProcessSingleLineAnimations(List<AbstractIntervalAction> actions, AbstractIntervalAction blinkAction, IReelsLinesObject renderer,
            AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
        {
            // Starts at 1, so entry 0 of animationData is never shown here, and a Count of 0 or 1
            // adds nothing. Each later entry gets its own draw, blink, stop and clear sequence.
            for (var i = 1; i < animationData.Count; i++)
            {
                var animationDuration = 0f;

                var icons = new HashSet<IconIndex>(animationData[i - 1].IconsBatch);
                var two = new HashSet<IconIndex>(animationData[i].IconsBatch);

                icons.ExceptWith(two);
                two.ExceptWith(icons);

                // The hold time is overwritten as icons are visited, not maximised. The longest
                // icon animation comes first, then the wild cycle, then icon 3's time. A
                // non-animated icon with a wild activator resets it to its own cycle duration. For
                // example, a 2 s icon animation followed by a 1.5 s wild cycle leaves 1.5 s.
                foreach (var iconIndex in animationData[i].IconsBatch)
                {
                    if (iconIndex.IsAnimated)
                    {
                        var icon = engine.IconModel.Icon(0, iconIndex.DrawableIndex);
                        AbstractIntervalAction action;
                        if (icon != null && icon.Actions.TryGetValue(animation, out action) && action.Duration > animationDuration)
                        {
                            animationDuration = action.Duration;
                        }
                        if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                        {
                            var wildIcon = animationData[i].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                            if (wildIcon != null)
                            {
                                // Combines the current icon's reel with the wild icon's line and
                                // drawable index.
                                var parameters = new ReelActivatorParameters(iconIndex.Reel, wildIcon.Line, wildIcon.DrawableIndex, WildActivator.CycleAnimation);
                                animationDuration = wildActivator.AnimationDuration(parameters);
                            }
                        }
                        if (viewReels.Any(line => line.Contains(RegularWildIconIndex)))
                        {
                            animationDuration = _regularWildAnimationDuration;
                        }
                        // Each animated icon gets the "repeated" animation, which is stopped for
                        // all batch icons after the blink.
                        actions.Add(ActionPlans.Line.StartAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, FastString.Make("repeated")));
                    }
                    else if(wildActivator != null)
                    {
                        var parameters = new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation);
                        animationDuration = wildActivator.AnimationDuration(parameters);
                    }
                }

                actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));

                actions.Add(animationDuration > 0
                    ? (AbstractIntervalAction)new TimedAction(blinkAction, animationDuration)
                    : blinkAction);

                // Stops "repeated" on every icon of the entry, animated or not, before the lines
                // are cleared.
                actions.AddRange(animationData[i].IconsBatch.Select(iconIndex => ActionPlans.Line.StopAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, (FastString)"repeated")));

                // Clearing after each entry keeps one entry's lines from staying drawn during the
                // next.
                actions.Add(ActionPlans.Line.ClearLines(renderer));
            }
        }

        /// <summary>
        /// Plays the win sound for the combined win and stops it after a hold time computed with
        /// the same rules as ProcessWinningLinesAnimations.
        /// </summary>
        public override void ProcessWinningLinesSound(List<AbstractIntervalAction> actions, AnimationLinesDataItem animationDataItem, float blinkDuration,
            int blinkIterations, IReelSoundModel sounds, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
        {
            var delay = 0f;
            if (wildActivator != null && animationDataItem.Wilds.Count > 0)
            {
                var wildIcon =
                    animationDataItem.IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                if (wildIcon != null)
                {
                    var parameters = new ReelActivatorParameters(wildIcon.Reel, wildIcon.Line, wildIcon.DrawableIndex,
                        WildActivator.CycleAnimation);
                    delay = wildActivator.AnimationDuration(parameters);
                }
            }

            if (viewReels.Any(line => line.Contains(RegularWildIconIndex)))
            {
                delay = _regularWildAnimationDuration;
            }

            actions.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));

            // Without a wild or icon 3 time, the wait equals the length of a blink built from
            // blinkDuration and blinkIterations.
            actions.Add(ActionPlans.Delay(delay > 0 ? delay : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration));

            actions.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
        }

        public override void ProcessSingleLinesSound(List<AbstractIntervalAction> actions, AnimationLinesData animationData, FastString animation,
            float blinkDuration, int blinkIterations, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
        {
            // Follows the entries of ProcessSingleLineAnimations, also starting at 1, and adds one
            // play, wait and stop group per entry.
            for (var i = 1; i < animationData.Count; i++)
            {
                var duration = 0f;
                // Stays -1 until an animated icon that is neither icon 3 nor a wild is found; that
                // icon's sound is the one played.
                var senderIcon = -1;
                foreach (var iconIndex in animationData[i].IconsBatch)
                {
                    if (iconIndex.IsAnimated)
                    {
                        var icon = engine.IconModel.Icon(0, iconIndex.DrawableIndex);
                        AbstractIntervalAction action;
                        if (icon != null && icon.Actions.TryGetValue(animation, out action) && action.Duration > duration)
                        {
                            duration = action.Duration;
                        }
                        if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                        {
                            var wildIconIndex = -1;
                            // Keeps the last wild in the batch, whereas the animation path takes
                            // the first.
                            foreach (var wild in animationData[i].IconsBatch.Where(
                                        batchIcon => wildIcons.Any(wildId => wildId == batchIcon.DrawableIndex)))
                            {
                                wildIconIndex = wild.DrawableIndex;
                            }
                            if (wildIconIndex != -1)
                            {
                                // The enumerator maps the wild's drawable index at this reel and
                                // line to the index the activator is asked about.
                                var iconIndexFoComponent = wildEnumerator.GetIconIndex(wildIconIndex, iconIndex.Reel, iconIndex.Line, viewReels);
                                var parameters = new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, iconIndexFoComponent, WildActivator.CycleAnimation);
                                duration = wildActivator.AnimationDuration(parameters);
                            }
                        }
                        if (viewReels.Any(line => line.Contains(RegularWildIconIndex)))
                        {
                            duration = _regularWildAnimationDuration;
                        }
                        // The break ends the scan at the first such icon, so icons after it add
                        // nothing to the duration.
                        if (senderIcon == -1 && RegularWildIconIndex != iconIndex.DrawableIndex && wildIcons.All(wildIcon => wildIcon != iconIndex.DrawableIndex))
                        {
                            senderIcon = iconIndex.DrawableIndex;
                            break;
                        }
                    }
                }
                // Times at or below 0.0001 count as none and are replaced by the plain blink
                // length.
                duration = duration > 0.0001f ? duration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration;
                // If no icon qualified, senderIcon is still -1 when the sound is looked up.
                var sound = engine.IconModel.GetIconSound(senderIcon);
                actions.Add(ActionPlans.Sounds.Play(sound));
                actions.Add(ActionPlans.Delay(duration));
                actions.Add(ActionPlans.Sounds.Stop(sound));
            }
        }
    }
}
