/*
 * Builds the timed action sequences (animations plus sounds) that the reel engine plays for
 * anticipated reel stops, scatter wins, bonus wins, free-spin wins and the spin start, on top of
 * RegularWildActionPlanBuilder. The win plans share one AnimationLinesData layout. Item 0 holds
 * won paylines, and item 1 holds yellow-outlined icons that come from the LineIndex 0 line or from
 * bonus draw indices. StartSpecialLineSound reads that same layout, so the line animation and its
 * sounds, started in parallel, stay in step. The spin-start sound is stopped by the win plans, and
 * the win sound is stopped again when the next spin starts.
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
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using static ReelsEngine.BaseGame.ActionPlans;
using static ReelsEngine.BaseGame.ActionPlans.Line;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    class EnchantedOzActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Drawable indices that BuildBonusLineAnimation highlights; icons with any other index on
        /// a winning line are not outlined there.
        /// </summary>
        private readonly List<int> _bonusIconDrawIdx = new List<int> { 0, 12 }; // Witch & Wizard Symbols

        public EnchantedOzActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            FastString animationName,
            IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<int> wildIcons,
            List<int> scatterIcons,
            IWildEnumerator wildEnumerator
        ) : base(
            engine,
            lineModel,
            lineRenderer,
            animationName,
            anticipatorActivator,
            wildActivator,
            featureActivator,
            wildIcons,
            scatterIcons,
            wildEnumerator
        ) { }

        /// <summary>
        /// Runs the game-specific anticipation stop first, then fades out the spin-start sound, so
        /// the sound lasts until the reels have stopped.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(
            List<List<int>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IReelSoundModel sounds
        )
        {
            var result = new List<AbstractIntervalAction>
            {
                EnchantedOzActionPlans.Spin.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                Sounds.FadeStop(sounds.GetStartSpinSound())
            };
            return new SequenceAction(result, true);
        }

        /// <summary>
        /// A win line with LineIndex 0 is the bonus/scatter line; every other LineIndex is a
        /// 1-based payline number, shifted by one to match lineModel's 0-based lines.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IAnticipationConfig anticipatorConfig,
            IReelSoundModel sounds
        )
        {
            var animationData = new AnimationLinesData();
            var animationDataItem = new AnimationLinesDataItem();
            foreach (var line in winLines.Where(p => p.LineIndex != 0))
            {
                animationDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }
            // With no paylines there is no payline win sound to replace the spin sound, so the
            // plan stops it up front.
            var needToStopSound = animationDataItem.LinesBatch.Count == 0;
            animationData.Add(animationDataItem);
            // A fresh item becomes item 1, which holds the icon highlights; it is added at the end
            // even when empty, because StartSpecialLineSound expects item 0 to be paylines.
            animationDataItem = new AnimationLinesDataItem();
            {
                // Only the first LineIndex 0 line is used; if there is none, or its IconsIndexes
                // is null, item 1 stays empty.
                var bonusLine=winLines.FirstOrDefault(p => p.LineIndex==0);
                if (bonusLine!=null && bonusLine.IconsIndexes != null)
                foreach (var iconIdx in bonusLine.IconsIndexes)
                {
                    animationDataItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(iconIdx).Line));
                    // Icon indexes run row by row over the visible window: with reelCount 5, index
                    // 7 gives reel 2, row 1.
                    var reel = iconIdx % reelCount;
                    var pos = iconIdx / reelCount;
                    var icon = viewReels[reel][pos];
                    animationDataItem.IconsBatch.Add(new IconIndex(reel, pos, icon, true));
                }
            }

            animationData.Add(animationDataItem);
            var actions = new List<AbstractIntervalAction>();
            if (needToStopSound)
            {
                actions.Add(Sounds.Stop(sounds.GetStartSpinSound()));
            }
            // Line animations and their sounds start together, so the sound timing is computed
            // separately from the same animationData.
            actions.Add(
                new ParallelAction(
                    StartLineAnimations(
                        engine,
                        lineRenderer,
                        animationData,
                        animationName,
                        config.BlinkDuration,
                        config.BlinkIterations,
                        WildIcons,
                        WildEnumerator,
                        viewReels,
                        wildActivator),
                    StartSpecialLineSound(
                        engine, 
                        animationData, 
                        animationName, 
                        config.BlinkDuration, 
                        config.BlinkIterations, 
                        sounds)
                ));
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Expects animationData[0] to exist. It stops the spin sound, then plays the win sound for
        /// one blink cycle if paylines won, then plays one icon sound per later item for that
        /// item's animation length.
        /// </summary>
        private static AbstractIntervalAction StartSpecialLineSound(
            ReelEngine engine,
            AnimationLinesData animationData,
            FastString animation,
            float blinkDuration,
            int blinkIterations,
            IReelSoundModel sounds
        )
        {
            var result = new List<AbstractIntervalAction>
            {
                Sounds.Stop(sounds.GetStartSpinSound())
            };
            if (animationData[0].LinesBatch.Count != 0)
            {
                // The length of one blink cycle with the configured duration and iterations, used
                // as the win-sound length.
                var delay = Blink(null, blinkDuration, blinkIterations).Duration;
                result.Add(Sounds.Play(sounds.GetWinSound()));
                result.Add(Delay(delay));
                result.Add(Sounds.Stop(sounds.GetWinSound()));
            }
            for (var i = 1; i < animationData.Count; i++)
            {
                var maxIconDuration = 0f;
                var maxDurationIconSymbol = -1;
                // The scan ends at the first animated icon whose drawable index is not 0. That
                // index picks the sound, and only icons up to it count toward the longest
                // duration.
                foreach (var iconIndex in animationData[i].IconsBatch)
                {
                    if (!iconIndex.IsAnimated) continue;
                    var iconSceneObject = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
                    AbstractIntervalAction action;
                    if (iconSceneObject != null &&
                        iconSceneObject.Actions.TryGetValue(animation, out action) &&
                        action.Duration > maxIconDuration)
                    {
                        maxIconDuration = action.Duration;
                    }

                    if (iconIndex.DrawableIndex != 0)
                    {
                        maxDurationIconSymbol = iconIndex.DrawableIndex;
                        break;
                    }
                }
                // If no icon animation named `animation` was found (duration at most 0.0001), the
                // item falls back to the blink-cycle length.
                maxIconDuration = maxIconDuration > 0.0001f ? maxIconDuration :
                    Blink(null, blinkDuration, blinkIterations).Duration;
                var soundSceneObject = engine.IconModel.GetIconSound(maxDurationIconSymbol);
                result.Add(Sounds.Play(soundSceneObject));
                result.Add(Delay(maxIconDuration));
                result.Add(Sounds.Stop(soundSceneObject));
            }
            if (result.Count > 0)
                return new SequenceAction(result);

            return new EmptyAction();
        }

        /// <summary>
        /// Unlike the scatter plan, this collects icon indexes from every win line, paylines
        /// included, and then keeps only those showing a bonus draw index.
        /// </summary>
        public override AbstractIntervalAction BuildBonusLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IAnticipationConfig anticipatorConfig,
            IReelSoundModel sounds
        )
        {
            var animationData = new AnimationLinesData();
            var animationDataItem = new AnimationLinesDataItem();
            var iconsIndexes = new List<int>();
            foreach (var line in winLines)
            {
                if (line.LineIndex != 0)
                {
                    animationDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }
                // An icon lying on several winning lines is added once per line, so it is outlined
                // and batched that many times.
                iconsIndexes.AddRange(line.IconsIndexes);
            }
            animationData.Add(animationDataItem);
            animationDataItem = new AnimationLinesDataItem();
            foreach (var iconIdx in iconsIndexes)
            {
                var reel = iconIdx % reelCount;
                var pos = iconIdx / reelCount;
                var icon = viewReels[reel][pos];
                // For example, a line icon showing draw index 12 is kept, and one showing 3 is
                // skipped.
                if (!_bonusIconDrawIdx.Contains(icon)) continue;
                animationDataItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(iconIdx).Line));
                animationDataItem.IconsBatch.Add(new IconIndex(reel, pos, icon, true));
            }
            animationData.Add(animationDataItem);

            var actions = new List<AbstractIntervalAction>
            {
                new ParallelAction(
                    StartLineAnimations(
                        engine,
                        lineRenderer,
                        animationData,
                        animationName,
                        config.BlinkDuration,
                        config.BlinkIterations,
                        WildIcons,
                        WildEnumerator,
                        viewReels,
                        wildActivator),
                    StartSpecialLineSound(
                        engine, 
                        animationData, 
                        animationName, 
                        config.BlinkDuration, 
                        config.BlinkIterations,
                        sounds
                    )
                )
            };
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Free-spin wins animate only paylines; the bonus line (LineIndex 0) gets no icon item, so
        /// StartSpecialLineSound is not used here.
        /// </summary>
        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IReelSoundModel sounds
           )
        {
            // With no wins the plan is just a pause of NoWinDelay seconds.
            if (winLines.Count == 0)
                return Delay((float) config.NoWinDelay);
            var animationData = new AnimationLinesData();
            var animationDataItem = new AnimationLinesDataItem();
            foreach (var line in winLines.Where(line => line.LineIndex != 0))
            {
                animationDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }
            animationData.Add(animationDataItem);
            // The win sound started here is not stopped in this plan; BuildStartSpinPlan stops it
            // on the next spin.
            var actions = new List<AbstractIntervalAction>
            {
                Sounds.Play(sounds.GetWinSound()),
                StartLineAnimations(
                    engine,
                    lineRenderer,
                    animationData,
                    animationName,
                    config.BlinkDuration,
                    config.BlinkIterations,
                    WildIcons,
                    WildEnumerator,
                    viewReels,
                    wildActivator
                )
            };
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Stops any win sound left from the last win plans before the base start-spin sequence
        /// runs.
        /// </summary>
        public override AbstractIntervalAction BuildStartSpinPlan(
            ISpinConfig config,
            IReelSoundModel sounds,
            IAnticipationConfig anticipatorConfig
        )
        {
            return new SequenceAction(
                Sounds.Stop(sounds.GetWinSound()),
                base.BuildStartSpinPlan(config, sounds, anticipatorConfig)
            );
        }

        protected override AbstractIntervalAction GetStartLineSoundAction(
            AnimationLinesData data,
            ISpinConfig config,
            IReelSoundModel sounds)
        {
            // Line sounds are delegated to the shared regular-wild helper, passing this game's
            // wild icons.
            return RegularWildActionPlans.Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, true);
        }
    }
}
