/*
 * Builds the plans that stop a spin and present its wins. Win lines with index 0 carry icon
 * positions, and are treated as a scatter win when their first position holds a scatter icon.
 * Other lines are paylines, looked up in the line model at index minus one. An icon position is a
 * flat index: reel = index % reelCount and row = index / reelCount. Both win builders collect
 * AnimationLinesData items and pass them to the shared StartLineAnimations plan together with a
 * line-sound action.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evtero.Actions;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Game36
{
    public class RushForRichesWildActionPlanBuilder : RegularWildActionPlanBuilder
    {
        public RushForRichesWildActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
        }

        /// <summary>
        /// The reels stop using the configured stop delay first. The looping start-spin sound is
        /// stopped only after that stop action.
        /// </summary>
        public override AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(
                RegularWildActionPlans.Spin.RegularSpinStop(engine, config.SpinStopDelay, viewReels, sounds),
                Sounds.Stop(sounds.GetStartSpinSound()));
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            List<AbstractIntervalAction> ret = new List<AbstractIntervalAction>();
            // Decodes only the first icon position. For example, with reelCount 5, position 7 is
            // reel 2, row 1, and the line counts as a scatter win if that icon is in ScatterIcons.
            Line scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));

            AnimationLinesData excludedLinesData = new AnimationLinesData();
            AnimationLinesDataItem excludedLinesDataItem = new AnimationLinesDataItem();

            foreach (var line in winLines.Where(line => line.LineIndex != 0))
            {
                excludedLinesDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }

            excludedLinesData.Add(excludedLinesDataItem);

            // After the combined item, one separate item per payline is added, built by the base
            // class helper.
            foreach (var line in winLines.Where(p => p.LineIndex != 0))
            {
                excludedLinesDataItem = MakeExcludedLineDataItem(line, viewReels, -1);
                excludedLinesData.Add(excludedLinesDataItem);
            }
            
            AbstractIntervalAction startLineAnimations = ReelsEngine.BaseGame.ActionPlans.Line.StartLineAnimations(engine, lineRenderer, excludedLinesData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

            // With a scatter win, the line set plays once alongside its sound, and then the
            // scatter highlight repeats without sound. Without one, the line set itself repeats
            // with sound. The order in ret sets the playback order.
            if (scatterLine != null)
            {
                ret.Add(new ParallelAction(new SequenceAction(startLineAnimations), GetStartLineSoundAction(excludedLinesData, config, sounds)));

                AnimationLinesData excludedLinesDataIfScatter = new AnimationLinesData();
                AnimationLinesDataItem excludedLinesDataIfScatterItem = new AnimationLinesDataItem();

                foreach (var index in scatterLine.IconsIndexes)
                {
                    int reel = index % reelCount;
                    int row = index / reelCount;
                    int mask = viewReels[reel][row];

                    // Only positions whose icon value is 1 are highlighted here. Other positions
                    // of the scatter line are skipped.
                    if (mask == 1)
                    {
                        excludedLinesDataIfScatterItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));
                        excludedLinesDataIfScatterItem.IconsBatch.Add(new IconIndex(reel, row, mask, true));
                    }
                }
                
                excludedLinesDataIfScatter.Add(excludedLinesDataIfScatterItem);

                ret.Add(new ParallelAction(new RepeatAction(ReelsEngine.BaseGame.ActionPlans.Line.StartLineAnimations(engine, lineRenderer, excludedLinesDataIfScatter, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator))));
            }
            else
            {
                ret.Add(new ParallelAction(new RepeatAction(startLineAnimations), GetStartLineSoundAction(excludedLinesData, config, sounds)));
            }

            return new SequenceAction(ret);
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            // The scatter win is found the same way as in BuildRegularLineAnimation.
            Line scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
            AnimationLinesData linesData = new AnimationLinesData();
            AnimationLinesDataItem linesDataItem = new AnimationLinesDataItem();

            // Paylines are collected only when there is no scatter win. With a scatter win, the
            // first item stays empty and is never added.
            if (scatterLine == null)
            {
                foreach (var line in winLines.Where(p => p.LineIndex != 0))
                {
                    linesDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }

                linesData.Add(linesDataItem);
            }

            // True either when a scatter win exists or when there are no paylines. In both cases
            // the spin sound is stopped before the highlight starts.
            bool clearBgSound = linesDataItem.LinesBatch.Count == 0;

            // A fresh item collects the scatter positions and the icon-value-2 positions, so they
            // highlight together. It is added even when it ends up empty.
            linesDataItem = new AnimationLinesDataItem();

            if (scatterLine != null && scatterLine.IconsIndexes != null)
            {
                foreach (var index in scatterLine.IconsIndexes)
                {
                    linesDataItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));

                    int reel = index % reelCount;
                    int row = index / reelCount;
                    int mask = viewReels[reel][row];
                    linesDataItem.IconsBatch.Add(new IconIndex(reel, row, mask, true));
                }
            }
            
            // wildLine is the first index-0 win whose first position holds icon value 2. Every one
            // of its positions is highlighted in yellow.
            var wildLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && 2 == viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]);
            if (wildLine != null && wildLine.IconsIndexes != null)
            {
                foreach (var index in wildLine.IconsIndexes)
                {
                    linesDataItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));

                    int reel = index % reelCount;
                    int row = index / reelCount;
                    int mask = viewReels[reel][row];
                    linesDataItem.IconsBatch.Add(new IconIndex(reel, row, mask, true));
                }
            }
            
            linesData.Add(linesDataItem);

            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

            if (clearBgSound)
            {
                actions.Add(Sounds.Stop(sounds.GetStartSpinSound()));
            }

            // The highlight and its line sound are built from the same linesData, so they run
            // together.
            actions.Add(new ParallelAction(
                ReelsEngine.BaseGame.ActionPlans.Line.StartLineAnimations(engine, lineRenderer, linesData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                RegularWildActionPlans.Sounds.StartLineSound(engine, linesData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons)));

            return new SequenceAction(actions);
        }
    }
}
