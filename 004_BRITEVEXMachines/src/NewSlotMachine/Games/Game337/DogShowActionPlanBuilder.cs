/*
 * Builds the animation plans for a slot game with two free-spin modes: wild reels and random
 * wilds. The mode comes from ScatterType on the shared DogShowActionPlanBuilderComponent. The
 * stop-anticipated-spin plan runs the mode's wild animation first. Each line-animation plan ends
 * with the matching stop-wild animation. In random-wild mode, building the wild animation attaches
 * a SlotsStoped handler that applies stickers, and the stop-wild step detaches it, so build and
 * stop calls must come in pairs. Scatter wins get their own plan, which outlines scatter symbols
 * in yellow and, during free spins, plays one sound for each icon group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using Color = Evtero.Color;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
    public class DogShowActionPlanBuilder : AnticipatorIconBlinkActionPlanBuilder
    {
        private readonly Random _random = new Random();
        private readonly DogShowRandomWildComponent _dogShowRandomWildComponent;
        private readonly DogShowWildReelComponent _dogShowWildReelComponent;
        private readonly DogShowActionPlanBuilderComponent _dogShowActionPlanBuilderComponent;
        /// <summary>
        /// Kept so the random-wild path can attach and detach its SlotsStoped handler on the same
        /// engine.
        /// </summary>
        private readonly ReelEngine _reelEngine;

        public DogShowActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, int iconIndex, DogShowRandomWildComponent dogShowRandomWildComponent, DogShowWildReelComponent dogShowWildReelComponent, DogShowActionPlanBuilderComponent dogShowActionPlanBuilderComponent) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator, iconIndex)
        {
            _reelEngine = engine;
            _dogShowRandomWildComponent = dogShowRandomWildComponent;
            _dogShowWildReelComponent = dogShowWildReelComponent;
            _dogShowActionPlanBuilderComponent = dogShowActionPlanBuilderComponent;
        }

        /// <summary>
        /// The wild animation runs to completion before the base stop plan starts, because
        /// SequenceAction runs its actions in order.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildWildAnimation(viewReels), base.BuildStopAnticipatedSpinPlan(viewReels, config, spinConfig, sounds));
        }

        /// <summary>
        /// Every line-animation override follows this pattern: the base plan runs first, then the
        /// wild overlay for the current mode is stopped.
        /// </summary>
        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(base.BuildRegularLineAnimation(winLines, viewReels, config, sounds), BuildStopWildAnimation());
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds), BuildStopWildAnimation());
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds), BuildStopWildAnimation());
        }

        public override AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(base.BuildBonusLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds), BuildStopWildAnimation());
        }

        /// <summary>
        /// Replaces the base scatter plan with BuildCorrectScatterLineAnimation and still ends with
        /// the stop-wild step.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildCorrectScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds), BuildStopWildAnimation());
        }

        /// <summary>
        /// Fills two animation items. Item 0 holds the pay lines and item 1 holds the scatter
        /// symbols. The sound code below relies on that order.
        /// </summary>
        private AbstractIntervalAction BuildCorrectScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var animationData = new AnimationLinesData();
            var linesWin = new AnimationLinesDataItem();


            // A LineIndex of 0 marks a scatter win. Other indexes are one-based, so LineIndex 3
            // maps to lineModel.GetLine(2).
            foreach (var linePart in winLines.Where(p => p.LineIndex != 0))
            {
                linesWin.LinesBatch.Add(lineModel.GetLine(linePart.LineIndex - 1));
            }

            // Read before linesWin is replaced with a fresh item.
            bool noLines = linesWin.LinesBatch.Count == 0;

            // Item 0 is added even when it is empty, so the scatter data always ends up at index
            // 1.
            animationData.Add(linesWin);
            linesWin = new AnimationLinesDataItem();

            // Positions are flattened as row * reelCount + reel, so with reelCount 5 index 7 is
            // reel 2, row 1. Only the first position is checked to tell whether the line is a
            // scatter line.
            var scatterWinLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
            if (scatterWinLine != null && scatterWinLine.IconsIndexes != null)
            { 
                foreach (var symIndex in scatterWinLine.IconsIndexes)
                {
                    linesWin.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(symIndex).Line));
                    var reelIndex = symIndex%reelCount;
                    var symbolRowIndex = symIndex/ reelCount;
                    var icon = viewReels[reelIndex][symbolRowIndex];
                    // The true flag marks the icon as animated, so its animation length counts
                    // toward the sound delay in GetSingleLinesSoundActionList.
                    linesWin.IconsBatch.Add(new IconIndex(reelIndex, symbolRowIndex,icon, true));
                }
            }

            animationData.Add(linesWin);

            List<AbstractIntervalAction> result = new List<AbstractIntervalAction>();

            // With no pay lines, the start-spin sound is stopped before the scatter animation
            // plays.
            if (noLines)
            {
                result.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            }


            // The visual animation and its sound run in parallel, so the longer of the two sets
            // the length of this step.
            result.Add(new ParallelAction(ActionPlans.Line.StartLineAnimations(engine, lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                GetCorrectScatterWinLineSound(engine, animationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons)
                ));

            return new SequenceAction(result);
        }

        /// <summary>
        /// Outside free spins this delegates to the common line sound. In free spins it plays the
        /// winning-lines sound only when item 0 has pay lines, then the per-group icon sounds. It
        /// returns EmptyAction when neither applies.
        /// </summary>
        private AbstractIntervalAction GetCorrectScatterWinLineSound(ReelEngine engine, AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons, bool pauseSpinSound = false)
        {
            if (!_dogShowActionPlanBuilderComponent.GameEnvironment.SlotState.IsFreespins)
            {
                return RegularWildActionPlans.Sounds.StartLineSound(engine, animationData, animationName,
                    blinkDuration, blinkIterations, sounds, WildIcons);
            }
            else
            {
                var resultActions = new List<AbstractIntervalAction>();
                if (animationData[0].LinesBatch.Count > 0)
                {
                    resultActions.AddRange(RegularWildActionPlans.Sounds.GetWinningLinesSoundAction(blinkDuration,
                        blinkIterations, sounds, pauseSpinSound));
                }
                resultActions.AddRange(GetSingleLinesSoundActionList(engine, animationData, animation, blinkDuration,
                    blinkIterations, wildIcons));
                if (resultActions.Count > 0)
                {
                    return new SequenceAction(resultActions);
                }
                else
                {
                    return new EmptyAction();
                }
            }
        }

        /// <summary>
        /// Starts at index 1, which skips the pay-line item. For each item that has icons, it plays
        /// one sound for as long as the longest matching icon animation runs, then stops it.
        /// </summary>
        private List<AbstractIntervalAction> GetSingleLinesSoundActionList(ReelEngine engine, AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, List<int> wildIcons)
        {
            var resultActions = new List<AbstractIntervalAction>();
            for (int lineIndex = 1; lineIndex < animationData.Count; lineIndex++)
            {
                var linesData = animationData[lineIndex];
                if (linesData.IconsBatch.Count > 0)
                {
                    var actionTime = 0.0f;

                    foreach (var iconIndex in linesData.IconsBatch)
                    {
                        if (iconIndex.IsAnimated)
                        {
                            var icon = engine.IconModel.Icon(0,  iconIndex.DrawableIndex);
                            AbstractIntervalAction action;
                            // Only icons that have an action registered under this animation name,
                            // and that run longer than the current maximum, raise actionTime.
                            if (icon != null && icon.Actions.TryGetValue(animation, out action) && action.Duration > actionTime)
                            {
                                actionTime = action.Duration;
                            }
                        }
                    }

                    // If no animation length was found (0.0001 or less), the delay falls back to
                    // 3000.
                    actionTime = actionTime > 0.0001f ? actionTime : 3000f;

                    // Except removes wild ids and duplicate ids. If every icon is wild, the list
                    // is empty and the first icon's id picks the sound instead.
                    var iconIndexFiltered = linesData.IconsBatch.Select(p => p.DrawableIndex).Except(wildIcons)
                        .ToList();
                    var soundIconIndex = iconIndexFiltered.Count > 0 ? iconIndexFiltered[0] : linesData.IconsBatch[0].DrawableIndex;

                    var sound = engine.IconModel.GetIconSound(soundIconIndex);
                    resultActions.Add(ActionPlans.Sounds.Play(sound));
                    resultActions.Add(ActionPlans.Delay(actionTime));
                    resultActions.Add(ActionPlans.Sounds.Stop(sound));
                }
            }

            return resultActions;
        }

        /// <summary>
        /// Chooses the wild overlay for the mode. Any other ScatterType, such as -1, gets no
        /// animation.
        /// </summary>
        private AbstractIntervalAction BuildWildAnimation(List<List<int>> viewReels)
        {
            switch (_dogShowActionPlanBuilderComponent.ScatterType)
            {
                case DogShowConstants.WildReelScatter:
                    return BuildWildReelAnimation(viewReels);
                case DogShowConstants.RandomWildScatter:
                    // Each call attaches one more handler, and BuildStopWildAnimation detaches
                    // one. If the calls do not pair, ApplyStickers runs once for each handler
                    // still attached.
                    _reelEngine.SlotsStoped += ReelEngineOnSlotsStoped;
                    return BuildRandomWildAnimation(viewReels);
                default:
                    return new EmptyAction();
            }
        }

        private void ReelEngineOnSlotsStoped()
        {
            _dogShowRandomWildComponent.ApplyStickers();
        }

        /// <summary>
        /// A reel counts only if every position holds WildReelIconId. For example, [12,12,12] is
        /// added, while [12,5,12] breaks at j = 1. An empty reel is never added.
        /// </summary>
        private AbstractIntervalAction BuildWildReelAnimation(List<List<int>> viewReels)
        {
            List<int> wildReelsIndexes = new List<int>();

            for (int i = 0; i < viewReels.Count; i++)
            {
                var wildReel = viewReels[i];

                for (int j = 0; j < wildReel.Count; j++)
                {
                    if (wildReel[j] != DogShowConstants.WildReelIconId)
                    {
                        break;
                    }

                    if (j == wildReel.Count - 1)
                    {
                        wildReelsIndexes.Add(i);
                    }
                }
            }

            return _dogShowWildReelComponent.BuildWildAnimation(wildReelsIndexes);
        }

        /// <summary>
        /// wildIds use the reel count as the row stride, so with 5 reels index 13 is reel 3, row 2.
        /// Positions that already show a NonRandomWilds icon are dropped. If the info is null or no
        /// position is left, the result is EmptyAction.
        /// </summary>
        private AbstractIntervalAction BuildRandomWildAnimation(List<List<int>> viewReels)
        {
            var wildIconInfo = _dogShowRandomWildComponent.GetWildIconInfo();

            if (wildIconInfo != null)
            {
                var wildIndexes = new List<int>();
                foreach (var index in wildIconInfo.wildIds)
                {
                    var reelIndex = index % viewReels.Count;
                    var iconIndex = index / viewReels.Count;

                    var iconId = viewReels[reelIndex][iconIndex];
                    if (!DogShowConstants.NonRandomWilds.Contains(iconId))
                    {
                        wildIndexes.Add(index);                        
                    }
                }
                if (wildIndexes.Count > 0)
                {
                    return _dogShowRandomWildComponent.BuildWildAnimation(wildIndexes.ToArray());
                }
            }

            return new EmptyAction();
        }
        
        /// <summary>
        /// Mirrors BuildWildAnimation, including detaching the sticker handler in random-wild mode.
        /// </summary>
        private AbstractIntervalAction BuildStopWildAnimation()
        {
            switch (_dogShowActionPlanBuilderComponent.ScatterType)
            {
                case DogShowConstants.WildReelScatter:
                    return _dogShowWildReelComponent.BuildStopWildAnimation();
                case DogShowConstants.RandomWildScatter:
                    _reelEngine.SlotsStoped -= ReelEngineOnSlotsStoped;
                    return _dogShowRandomWildComponent.BuildStopWildAnimation();
                default:
                    return new EmptyAction();
            }
        }
    }
}
