/*
 * Builds the win-line animation plan for wilds that expand and then loop.
 * BuildRegularLineAnimation first passes the visible reels to CollectWildsActionsWithLoop, which
 * fills lists owned by the caller with wild start and stop actions, reels holding wilds and wild
 * icons to highlight. It also returns loop animations and the first expand duration. Per-line
 * highlight data is then built from the possibly rewritten reels, and three phases are sequenced:
 * expansion with loops, repeated line blinking with sound, and wild stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.ActionPlan;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelActivation;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;

namespace BRITEVEX.Machines.Slots.Games.Game319
{
    internal class JadeEmpressActionPlanBuilder : ExpandingWildsActionPlanBuilder
    {
        /// <summary>
        /// Loop animations wait this fraction of the first expand duration, so with an expand of
        /// 2.0 they begin at 1.98, just before expansion ends.
        /// </summary>
        private const float PlayedExpandDurationPart = 0.99f;

        public JadeEmpressActionPlanBuilder(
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

        public override AbstractIntervalAction BuildRegularLineAnimation(
					List<Line> winLines, 
					List<List<int>> viewReels, 
					ISpinConfig config,
					IReelSoundModel sounds)
        {
            var linesData = new AnimationLinesData();
            AnimationLinesDataItem scatterLineDataItem = new AnimationLinesDataItem();
            foreach (var line in winLines.Where(line => line.LineIndex != 0))
            {
                scatterLineDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }
            linesData.Add(scatterLineDataItem);

            var actions = new List<AbstractIntervalAction>();

            var specialActions = new List<AbstractIntervalAction>();
            var usedWilds = new List<int>();

            AnimationLinesDataItem item;
            float expandDuration;
            // Must run before the per-line loop because it may overwrite whole reels in viewReels
            // with the wild id. Lines crossing a fully expanded reel are then treated as wild
            // lines.
            var wildsActions = CollectWildsActionsWithLoop(viewReels, winLines, usedWilds, actions, specialActions,
                scatterLineDataItem, out expandDuration);

            foreach (var line in winLines)
            {
                var draw = new List<Line>();
                if (line.LineIndex != 0)
                {
                    foreach (int wild in WildIcons)
                    {
                        foreach (int icon in line.IconsIndexes)
                        {
                            // Icon indexes are flattened row by row, so with 5 reels icon 7 is
                            // reel 2, row 1.
                            int reelIndex = icon % reelCount;
                            int iconIndex = icon / reelCount;
                            // The draw check adds a line only once, even when it holds several
                            // wilds or wild ids. The first matching wild id is the one passed.
                            if (viewReels[reelIndex][iconIndex] == wild && !draw.Contains(line))
                            {
                                item = MakeExcludedLineDataItem(line, viewReels, wild);
                                linesData.Add(item);
                                draw.Add(line);
                            }
                        }
                    }

                    if (!draw.Contains(line))
                    {
                        item = MakeExcludedLineDataItem(line, viewReels, -1);
                        linesData.Add(item);
                    }
                }
            }

            foreach (AnimationLinesDataItem lineData in linesData)
            {
                // Every item gets the list of wild reels. A reel is added once per wild found on
                // it, so duplicates can occur.
                lineData.Wilds.AddRange(usedWilds);
            }

            // The SequenceAction runs three phases in order. Start actions run beside the delayed
            // loop group, then line blinking repeats with sound, then the wilds stop.
            var actionList = new List<AbstractIntervalAction>
			    {
								new ParallelAction(
										new ParallelAction(actions),
										new SeriesAction(
												ReelsEngine.BaseGame.ActionPlans.Delay(expandDuration * PlayedExpandDurationPart), 
												new ParallelAction(wildsActions))),
								new ParallelAction(
										new RepeatAction(
												StartLineAnimations(
														lineRenderer, 
														linesData, 
														animationName,
														config.BlinkDuration, 
														config.BlinkIterations,
														WildIcons,
														WildEnumerator, 
														viewReels)),
										StartLineSound(
												linesData, 
												animationName,
												config.BlinkDuration,
												config.BlinkIterations, 
												sounds,
												WildIcons,
												WildEnumerator,
												viewReels)),
								new ParallelAction(specialActions)
			    };

            return new SequenceAction(actionList);
        }

        /// <summary>
        /// For each reel and wild id, finds occurrences with IndexOf while ContainsReel reports the
        /// reel among the win lines. Each hit adds the reel, start and stop actions, a looping
        /// start and a wild icon to item. expandDuration stays 0 when no wild is found.
        /// </summary>
        private List<AbstractIntervalAction> CollectWildsActionsWithLoop(
				List<List<int>> viewReels,
				List<Line> winLines,
				List<int> wildsList,
				List<AbstractIntervalAction> startWilds,
				List<AbstractIntervalAction> stopWilds,
				AnimationLinesDataItem item, out float 
				expandDuration)
        {
            var isFirst = true;
            var loopAnimations = new List<AbstractIntervalAction>();
            expandDuration = default(float);
            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                List<int> smartReel = viewReels[reel];
                foreach (int wild in WildIcons)
                {
                    int i = smartReel.IndexOf(wild);
                    while (i != -1 && ContainsReel(winLines, reel))
                    {
                        int index = WildEnumerator.GetIconIndex(wild, reel, i, viewReels);
                        int position = WildEnumerator.GetIconPosition(wild, reel, i, viewReels);
                        // A wild as tall as the reel overwrites the whole column with the wild id,
                        // which mutates the caller's viewReels.
                        if (WildEnumerator.WildSize == smartReel.Count)
                        {
                            for (int reelIndex = 0; reelIndex < smartReel.Count; reelIndex++)
                            {
                                smartReel[reelIndex] = wild;
                            }
                        }

                        wildsList.Add(reel);
                        var activatorParameters = new ReelActivatorParameters(reel, position, index, i);
                        var loopParameters = new ReelActivatorParameters(reel, position, index,
                            WildActivator.CycleAnimation);

                        // The closures capture parameters declared inside the loop, so each action
                        // keeps its own wild's values.
                        startWilds.Add(new FuncAction(() => wildActivator.Start(activatorParameters), true));
                        loopAnimations.Add(new FuncAction(() => wildActivator.Start(loopParameters), true));
                        // Only the first wild sets expandDuration and adds a delay. Because the
                        // start list runs in parallel, this delay keeps that group running for at
                        // least one expansion.
                        if (isFirst)
                        {
                            expandDuration = wildActivator.AnimationDuration(activatorParameters);
                            startWilds.Add(ReelsEngine.BaseGame.ActionPlans.Delay(expandDuration));
                            isFirst = false;
                        }

                        stopWilds.Add(new FuncAction(() => wildActivator.Stop(activatorParameters), true));
                        item.IconsBatch.Add(new IconIndex(reel, position, index, true));
                        // The search resumes past the current wild's span. With WildSize 3 at
                        // position 0 on a 3-row reel, start is 3, so the search stops instead of
                        // finding the same stacked wild again.
                        int start = position + WildEnumerator.WildSize;
                        i = start < smartReel.Count ? smartReel.IndexOf(wild, start) : -1;
                    }
                }
            }

            return loopAnimations;
        }
    }
}
