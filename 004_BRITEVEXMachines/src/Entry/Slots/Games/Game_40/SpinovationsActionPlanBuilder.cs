/*
 * Builds the win presentation for a spin as two batches: regular paylines first, then the scatter
 * cells. It returns a sequence that can stop the spin sound and then runs the line animations and
 * the sounds in parallel. StartLineAnimations blinks each batch, starts the scatter state
 * machines, stretches the blink to the scatter animation's length, and ends by starting the
 * minigame. StartLineSound plays the generic win sound for regular lines, then one icon sound for
 * each later batch.
 */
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
using Evtero.Events;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game40
{
    internal class SpinovationsActionPlanBuilder : BonusBlinkActionBlanBuilder
    {
        private const int ScatterIconIndex = 1; // the second symbol is a scatter symbol
        private readonly ReelEngine _engine;
        private readonly SpinovationsScatterMinigameComponent _minigameComponent;

        public SpinovationsActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, Evtero.FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, SpinovationsScatterMinigameComponent minigameComponent)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _engine = engine;
            _minigameComponent = minigameComponent;
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var animationData = new AnimationLinesData();
            var nextItem = new AnimationLinesDataItem();
            // Line index 0 marks the scatter win. Other indexes are one-based, so LineIndex 3 maps
            // to lineModel.GetLine(2).
            foreach (var line in winLines.Where(p => p.LineIndex != 0))
                nextItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));

            var isEmpty = nextItem.LinesBatch.Count == 0;
            animationData.Add(nextItem);

            nextItem = new AnimationLinesDataItem();
            // Cells are flattened row by row, so a cell's reel is index % reelCount and its row is
            // index / reelCount. With reelCount 5, index 7 is reel 2, row 1. Only the first
            // index-0 line whose first cell holds a scatter symbol is used.
            var scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
            if (scatterLine?.IconsIndexes != null)
            {
                foreach (var iconIndex in scatterLine.IconsIndexes)
                {
                    // Each scatter cell gets a yellow outline from its symbol bound and an
                    // animated icon entry for that reel and row.
                    nextItem.LinesBatch.Add(new ColoringLine(Evtero.Color.Yellow, lineModel.GetSymbolBoundLine(iconIndex).Line)); 
                    int reelIndex = iconIndex % reelCount;
                    int iconPosition = iconIndex / reelCount;
                    nextItem.IconsBatch.Add(new IconIndex(reelIndex, iconPosition, viewReels[reelIndex][iconPosition], true));
                }
            }
            // The second batch is added even when it is empty, so animationData always has two
            // items; later methods read item 0 and loop from item 1.
            animationData.Add(nextItem);
            var actions = new List<AbstractIntervalAction>();
            // When no regular payline won, the start-spin sound is stopped before the animations.
            if (isEmpty)
            {
                actions.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            }
            actions.Add(
                new ParallelAction(new AbstractIntervalAction[]
                {
                    StartLineAnimations(engine, lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations),
                    StartLineSound(engine, animationData, (FastString)"anim_0", config.BlinkDuration, config.BlinkIterations, sounds, WildIcons),
                }));

            return new SequenceAction(actions);
        }

        /// <summary>
        /// The generic winning-lines sound is added only when batch 0 has lines. An EmptyAction is
        /// returned only if neither part yields any action.
        /// </summary>
        private static AbstractIntervalAction StartLineSound(ReelEngine engine, AnimationLinesData animationData, Evtero.FastString animation, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons, bool pauseSpinSound = false)
        {
            var actions = new List<AbstractIntervalAction>();

            if (animationData[0].LinesBatch.Count != 0)
            {
                actions.AddRange(RegularWildActionPlans.Sounds.GetWinningLinesSoundAction(blinkDuration, blinkIterations, sounds, pauseSpinSound));
            }

            actions.AddRange(GetSingleLinesSoundActionList(engine, animationData, animation, blinkDuration, blinkIterations, wildIcons));

            if (actions.Count > 0)
                return new SequenceAction(actions);
            return new EmptyAction();
        }

        /// <summary>
        /// For each batch after the first that holds icons, this adds play, delay and stop actions
        /// for one icon sound.
        /// </summary>
        private static IEnumerable<AbstractIntervalAction> GetSingleLinesSoundActionList(ReelEngine engine, AnimationLinesData animationData, Evtero.FastString animation, float blinkDuration, int blinkIterations, List<int> wildIcons)
        {
            var list = new List<AbstractIntervalAction>();
            for (var i = 1; i < animationData.Count; i++)
            {
                if (animationData[i].IconsBatch.Count != 0)
                {
                    var duration = 0.0f;
                    foreach (var p in animationData[i].IconsBatch)
                    {
                        if (!p.IsAnimated)
                            continue;
                        // The duration is read from the animated version of the symbol on reel 0,
                        // whatever reel the win was on. The longest action named by the animation
                        // argument wins.
                        var icon = (SceneObject)(object)engine.IconModel.Icon(0, p.DrawableIndex, true).Components.All[0];
                        AbstractIntervalAction item;
                        if (icon == null || !icon.Actions.TryGetValue(animation, out item) || item.Duration <= duration)
                            continue;
                        duration = item.Duration;
                    }
                    // A duration at or below 0.0001 counts as missing and is replaced by the
                    // length of a plain blink with the same duration and iteration count.
                    duration = duration > 0.0001f ? duration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration;
                    int iconIndex;
                    {
                        // Except removes wild symbols and also drops duplicates. For drawables [1,
                        // 1, 1] with wilds [0], the result is [1], so the sound of symbol 1 plays.
                        // If every icon is wild, the first icon's sound is used.
                        var regularWilds = animationData[i].IconsBatch.Select(p => p.DrawableIndex).Except(wildIcons).ToList();
                        iconIndex = regularWilds.Count > 0 ? regularWilds[0] : animationData[i].IconsBatch[0].DrawableIndex;
                    }
                    var sound = engine.IconModel.GetIconSound(iconIndex);
                    list.Add(ActionPlans.Sounds.Play(sound));
                    list.Add(ActionPlans.Delay(duration));
                    list.Add(ActionPlans.Sounds.Stop(sound));
                }
            }
            return list;
        }

        /// <summary>
        /// Adds batch 0's lines with one blink, then handles each later batch in turn: start
        /// scatters, draw lines, blink, clear. The minigame starts after all of these.
        /// </summary>
        private AbstractIntervalAction StartLineAnimations(ReelEngine engine, IReelsLinesObject renderer, AnimationLinesData animationData, Evtero.FastString animation, float blinkDuration, int blinkIterations)
        {
            var scatterDuration = 0.0f;
            var linesAction = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
            var list = new List<AbstractIntervalAction>();

            if (animationData[0].LinesBatch.Count > 0)
            {
                // usual lines
                list.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));
                // scatterDuration is still 0 here, so the regular lines always use the untimed
                // blink.
                list.Add(scatterDuration > 0 ? new TimedAction(linesAction, scatterDuration) : linesAction);
            }

            for (var i = 1; i < animationData.Count; i++)
            {
                // Reset for each batch, so each batch's blink follows only its own scatter
                // animation length.
                scatterDuration = 0.0f;
                var scatterActions = new List<AbstractIntervalAction>();
                foreach (var p in animationData[i].IconsBatch)
                {
                    // Only animated entries for scatter symbol 1 are handled. The icon is looked
                    // up by reel, matching SpinovationsIconModel's per-reel scatter wrappers.
                    if (!p.IsAnimated || p.DrawableIndex != ScatterIconIndex)
                        continue;
                    // play scatter symbol animation
                    var icon = _engine.IconModel.Icon(p.Reel, ScatterIconIndex, true);
                    // An icon with no components, or whose first component is not a SceneObject,
                    // is skipped without adding an action.
                    if (icon.Components.All.Count <= 0) continue;

                    System.Action scatterWinSpinsAction = null;
                    var scatter = icon.Components.All[0] as SceneObject;
                    if (scatter == null) continue;
                    {
                        // Posting "default" first, while the plan is being built, returns the
                        // state machine to its idle state, so the later "anim_0" event enters the
                        // animation state again. The longest enter action of "anim_0" across the
                        // batch becomes scatterDuration.
                        scatter.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"default"));
                        var state = scatter.StateMachine.FindStateById<Evtero.States.State>(Evtero.FastString.Make("anim_0"));
                        if (state?.EnterAction != null && state.EnterAction.Duration > scatterDuration)
                            scatterDuration = state.EnterAction.Duration;
                    }
                    // The lambda captures this iteration's scatter, so the parallel action starts
                    // every scatter animation in the batch at the same time.
                    scatterActions.Add(new FuncAction(scatterWinSpinsAction ??
                                             (scatterWinSpinsAction =
                                                 () => scatter.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"anim_0"))), true));

                }
                list.Add(new ParallelAction(scatterActions));
                list.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
                // When a scatter length is known, the blink is wrapped in a TimedAction of that
                // length so lines and scatters finish together.
                list.Add(scatterDuration > 0 ? new TimedAction(linesAction, scatterDuration) : linesAction);
                list.Add(ActionPlans.Line.ClearLines(renderer));
            }

            // The minigame starts only after every batch has finished blinking and been cleared.
            list.Add(new FuncAction(() =>
            {
                _minigameComponent.StartMiniGameActions();
            }, true));

            // The minigame action is always added, so this always returns the sequence.
            if (list.Count > 0)
                return new SequenceAction(list);
            return new EmptyAction();
        }
    }
}
