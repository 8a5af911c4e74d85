/*
 * Builds the timed action plans a reel game runs after a spin: stopping the reels, then blinking
 * winning paylines, highlighting scatter or bonus symbols, and playing the matching sounds. Each
 * Build method turns the win lines and the visible reel grid into an AnimationLinesData, a list of
 * items played in order. It then pairs the line animation with a sound action inside a
 * SequenceAction or ParallelAction. Wins with LineIndex 0 carry symbol positions rather than a
 * payline, and flat positions are split into reel and row using reelCount from the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    /// <summary>
    /// Adds no state of its own; it overrides the base builder's plan methods and passes every
    /// constructor argument straight through.
    /// </summary>
    public class RegularWildActionPlanBuilder : BaseActionPlanBuilder
    {
        public RegularWildActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
        }

        /// <summary>
        /// The reel-stop plan runs first, and only after it finishes does the start-spin sound fade
        /// out.
        /// </summary>
        public override AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(RegularWildActionPlans.Spin.RegularSpinStop(engine, config.SpinStopDelay, viewReels, sounds), ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound()));
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            AnimationLinesData linesData = new AnimationLinesData();
            AnimationLinesDataItem iconItem = new AnimationLinesDataItem();
            // first, show regular lines
            foreach (Line line in winLines.Where(p => p.LineIndex != 0))
            {
                // Payline numbers are 1-based while the line model is 0-based, so payline 3
                // becomes GetLine(2).
                iconItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }
            // If no payline won, the start-spin sound is stopped at the head of the sequence
            // rather than left playing under the scatter animation.
            bool hideStartSound = iconItem.LinesBatch.Count == 0;
            linesData.Add(iconItem);

            // create second item, show scatter
            iconItem = new AnimationLinesDataItem();
            // Picks the first LineIndex 0 win whose first position holds a scatter icon; with
            // reelCount 5, position 7 reads viewReels[2][1]. If none matches, the second item
            // stays empty but is still added.
            Line scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
            if (scatterLine != null && scatterLine.IconsIndexes != null)
            {
                foreach (int index in scatterLine.IconsIndexes)
                {
                    iconItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));

                    // Positions run across the reels row by row, so the reel is the remainder and
                    // the row is the quotient.
                    var reel = index % reelCount;
                    var offset = index / reelCount;
                    var icon = viewReels[reel][offset];
                    iconItem.IconsBatch.Add(new IconIndex(reel, offset, icon, true));
                }
            }
            linesData.Add(iconItem);
            List<AbstractIntervalAction> result = new List<AbstractIntervalAction>();
            if (hideStartSound)
            {
                result.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            }
            // Line blinking and the line sound are started side by side, after the optional sound
            // stop.
            result.Add(new ParallelAction(ActionPlans.Line.StartLineAnimations(engine, lineRenderer, linesData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator), RegularWildActionPlans.Sounds.StartLineSound(engine, linesData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, false)));
            return new SequenceAction(result);
        }

        /// <summary>
        /// Plays one item with all winning paylines together, then one item per winning payline.
        /// The whole line animation is wrapped in RepeatAction and runs alongside the sound from
        /// GetStartLineSoundAction.
        /// </summary>
        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            AnimationLinesData linesData = new AnimationLinesData();
            AnimationLinesDataItem lineItem = new AnimationLinesDataItem();
            foreach (Line line in winLines.Where(line => line.LineIndex != 0))
            {
                lineItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }
            linesData.Add(lineItem);
            // Uses the same filter as above, so the per-line items follow the combined item in
            // winLines order.
            foreach (Line line in winLines.Where(p => p.LineIndex != 0))
            {
                lineItem = MakeExcludedLineDataItem(line, viewReels, -1);
                linesData.Add(lineItem);
            }

            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>
            {
                new ParallelAction(new RepeatAction(ActionPlans.Line.StartLineAnimations(engine, lineRenderer, linesData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator)), GetStartLineSoundAction(linesData, config, sounds))
            };
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Virtual hook so derived builders can replace the regular-win sound without rebuilding
        /// the line data; this default passes false as its last flag, as the scatter plan does.
        /// </summary>
        protected virtual AbstractIntervalAction GetStartLineSoundAction(AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds)
        {
            return RegularWildActionPlans.Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, false);
        }

        /// <summary>
        /// Free spins blink config.BlinkIterations times, while auto spins below pass 1.
        /// </summary>
        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return BuildCommonAnimation(winLines, viewReels, config, sounds, config.BlinkIterations);
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return BuildCommonAnimation(winLines, viewReels, config, sounds, 1);
        }

        /// <summary>
        /// With no wins it only waits NoWinDelay. Otherwise the win sound plays, all paylines blink
        /// together blinkIterations times, and the win sound stops, in that order.
        /// </summary>
        protected virtual AbstractIntervalAction BuildCommonAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            if (winLines.Count == 0)
            {
                return ActionPlans.Delay(config.NoWinDelay);
            }
            AnimationLinesData linesData = new AnimationLinesData();
            AnimationLinesDataItem lineItem = new AnimationLinesDataItem();
            // LineIndex 0 wins are skipped here, so a list holding only those still yields one
            // item with an empty line batch.
            foreach (Line line in winLines.Where(line => line.LineIndex != 0))
            {
                lineItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }
            linesData.Add(lineItem);
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>
            {
                ActionPlans.Sounds.Play(sounds.GetWinSound()),
                ActionPlans.Line.StartLineAnimations(engine, lineRenderer, linesData, animationName, config.BlinkDuration, blinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                ActionPlans.Sounds.Stop(sounds.GetWinSound())
            };
            return new SequenceAction(actions);
        }

        /// <summary>
        /// The first item blinks every winning payline. The second outlines and highlights each
        /// position from any win, payline or not, whose symbol is in _bonusIcons.
        /// </summary>
        public override AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            AnimationLinesData linesData = new AnimationLinesData();
            AnimationLinesDataItem lineItem = new AnimationLinesDataItem();
            List<int> indexes = new List<int>();
            foreach (Line line in winLines)
            {
                if (line.LineIndex != 0)
                {
                    lineItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }
                // Positions from every win, LineIndex 0 included, are collected without removing
                // repeats, so a position shared by two wins is outlined twice.
                indexes.AddRange(line.IconsIndexes);
            }
            linesData.Add(lineItem);
            lineItem = new AnimationLinesDataItem();
            foreach (int index in indexes)
            {
                int reel = index % reelCount;
                int offset = index / reelCount;
                int icon = viewReels[reel][offset];
                if (_bonusIcons.Contains(icon))
                {
                    lineItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));
                    lineItem.IconsBatch.Add(new IconIndex(reel, offset, icon, true));
                }
            }
            linesData.Add(lineItem);

            // Unlike the other plans, this sound overload also receives the wild enumerator, reel
            // grid and wild activator.
            List<AbstractIntervalAction> result = new List<AbstractIntervalAction>
            {
                new ParallelAction(ActionPlans.Line.StartLineAnimations(engine, lineRenderer, linesData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator), ActionPlans.Sounds.StartLineSound(engine, linesData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator))
            };
            return new SequenceAction(result);
        }
    }
}
