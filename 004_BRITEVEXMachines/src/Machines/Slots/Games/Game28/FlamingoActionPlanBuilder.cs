/*
 * Builds the Game28 bonus line-win animation on top of the regular wild builder. Every reported
 * line except index 0 goes into a single batch. The first line that pays less than 0.01 also gets
 * its own excluded-line item. Line blinking and line sound then run in parallel from the same
 * data.
 */
using ReelNetAPI = ReelsEngine.BaseGame.ReelNetAPI;
using Evtero.Actions;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game28
{
    class FlamingoActionPlanBuilder : Common.RegularWildActionPlanBuilder
    {
        public FlamingoActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
        }

        /// <summary>
        /// Returns one sequence that holds a single parallel action, so blinking and sound start
        /// together.
        /// </summary>
        public override AbstractIntervalAction BuildBonusLineAnimation(List<ReelNetAPI.Line> winLines, List<List<int>> viewReels,
            ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            AnimationLinesData data = new AnimationLinesData();
            AnimationLinesDataItem mainItem = new AnimationLinesDataItem();
            AnimationLinesDataItem fatalItem = null;
            foreach(var line in winLines)
            {
                // LineIndex 0 is skipped, and the other indices are one-based. For example,
                // LineIndex 3 maps to lineModel.GetLine(2).
                if(line.LineIndex != 0)
                {
                    mainItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));

                    // Only the first low-paying line gets an item. With win amounts 5, 0 and 0,
                    // only the second line is turned into fatalItem.
                    if (fatalItem == null && line.WinAmount < 0.01)
                    {
                        fatalItem = MakeExcludedLineDataItem(line, viewReels, -1);
                    }
                }
            }

            // The main batch is added before the excluded item, which fixes their order in the
            // data.
            data.Add(mainItem);

            data.Add(fatalItem);

            // Both actions take the same data, blink duration and iteration count from config, so
            // the sound matches the blinking.
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>
            {
                new ParallelAction(
                    ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data, animationName, config.BlinkDuration,
                        config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                    ActionPlans.Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration,
                        config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)
                ),
            };
            return new SequenceAction(actions);
        }
    }
}
