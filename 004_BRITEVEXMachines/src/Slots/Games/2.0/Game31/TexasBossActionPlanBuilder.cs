/*
 * Builds the Texas Boss action plans that animate slot results: bonus wins, anticipated reel
 * stops, and regular and scatter wins. The bonus plan collects two batches of highlights from the
 * winning lines and the visible reels. It then plays the line blinking and its sound in parallel
 * over those same batches. The stop, regular and scatter plans wrap the inherited behaviour: the
 * stop plan fades the spin sound after its reels stop, and the win plans stop that sound before
 * the inherited animation runs.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using FastString = Evtero.FastString;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using BonusBlink = BRITEVEX.Machines.Slots.Games.Common.BonusBlinkActionBlanBuilder;

namespace BRITEVEX.Machines.Slots.Games.Game31
{
    internal class TexasBossActionPlanBuilder : BaseActionPlanBuilder
    {
        /// <summary>
        /// Icon draw ID that marks a bonus cell; only cells showing this ID get the symbol
        /// highlight in the second batch.
        /// </summary>
        private const int BonusIconDrawIdx = 0;

        public TexasBossActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            FastString animationName,
            IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<int> wildIcons,
            List<int> scatterIcons,
            IWildEnumerator wildEnumerator)
            : base(
                engine,
                lineModel,
                lineRenderer,
                animationName,
                anticipatorActivator,
                wildActivator,
                featureActivator,
                wildIcons,
                scatterIcons,
                wildEnumerator)
        {
        }

        /// <summary>
        /// Combines two highlight batches into one AnimationLinesData. The first holds the payline
        /// geometry of every winning line. The second holds a yellow symbol outline and an icon
        /// highlight for each winning cell that shows the bonus icon.
        /// </summary>
        public override Evtero.Actions.AbstractIntervalAction BuildBonusLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IAnticipationConfig anticipatorConfig,
            IReelSoundModel sounds)
        {
            var linesAnimData = new AnimationLinesData();

            var yellowAnimData = new AnimationLinesDataItem();
            var orangeIcons = new List<int>();

            // Each win line adds its payline to the first batch and all of its cell indexes to the
            // list scanned below. A cell shared by several lines is therefore listed once per
            // line.
            foreach (var line in winLines)
            {
                // A LineIndex of 0 adds no payline. Other indexes are shifted down by one before
                // lookup, so LineIndex 3 fetches line model entry 2.
                if (line.LineIndex != 0)
                {
                    yellowAnimData.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }

                orangeIcons.AddRange(line.IconsIndexes);
            }

            linesAnimData.Add(yellowAnimData);

            var orangeAnimData = new AnimationLinesDataItem();

            foreach (var iconIndex in orangeIcons)
            {
                // Cell indexes are row-major across the reels. With reelCount 5, iconIndex 12
                // gives reel 2 and row 2, and the icon is read from viewReels[2][2].
                var reel = iconIndex % reelCount;
                var line = iconIndex / reelCount;
                var icon = viewReels[reel][line];

                if (icon == BonusIconDrawIdx)
                {
                    orangeAnimData.LinesBatch.Add(
                        new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(iconIndex).Line));
                    orangeAnimData.IconsBatch.Add(new IconIndex(reel, line, icon, true));
                }
            }

            linesAnimData.Add(orangeAnimData);

            // The line animation and the line sound get the same batches, blink duration and
            // iteration count, so both run in parallel for the same length.
            var animations = new List<Evtero.Actions.AbstractIntervalAction>
            {
                new ParallelAction(
                    ActionPlans.Line.StartLineAnimations(
                        engine,
                        lineRenderer,
                        linesAnimData,
                        animationName,
                        config.BlinkDuration,
                        config.BlinkIterations,
                        WildIcons,
                        WildEnumerator,
                        viewReels,
                        wildActivator),
                    ActionPlans.Sounds.StartLineSound(
                        engine,
                        linesAnimData,
                        animationName,
                        config.BlinkDuration,
                        config.BlinkIterations,
                        sounds,
                        WildIcons,
                        WildEnumerator,
                        viewReels,
                        wildActivator))
            };

            return new SequenceAction(animations);
        }

        public override Evtero.Actions.AbstractIntervalAction BuildStopAnticipatedSpinPlan(
            List<List<int>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IReelSoundModel sounds)
        {
            // The anticipation stop runs first, and only then does the start-spin sound fade out.
            return new SequenceAction(new List<Evtero.Actions.AbstractIntervalAction>
            {
                BonusBlink.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
            }, true);
        }

        public override Evtero.Actions.AbstractIntervalAction BuildRegularLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IReelSoundModel sounds)
        {
            // The start-spin sound is stopped before the inherited regular win animation begins.
            return new SequenceAction(
                ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
                base.BuildRegularLineAnimation(winLines, viewReels, config, sounds));
        }

        public override Evtero.Actions.AbstractIntervalAction BuildScatterLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IAnticipationConfig anticipatorConfig,
            IReelSoundModel sounds)
        {
            // Same ordering as the regular win plan: the spin sound stops before the inherited
            // scatter animation.
            return new SequenceAction(
                ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
                base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds));
        }
    }
}
