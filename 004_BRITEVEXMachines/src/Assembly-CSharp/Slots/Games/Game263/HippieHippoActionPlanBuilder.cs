/*
 * Builds the reel action plans for this slot game: clearing wild animations when a spin starts,
 * stopping an anticipated spin, and the win presentations for scatter and bonus results. Both win
 * builders sort win data into ordered AnimationLinesData items, then run wild activator start/stop
 * steps, line blinking, line sounds and the minigame animation side by side. Each can also arm a
 * delay whose Done event calls the minigame component's ShowPopup. The _resumeSpin field passes a
 * flag from the builder that armed that delay to ScatterLineOnActionDone, so the plan built last
 * before the delay fires decides the argument.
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
using BRITEVEX.Machines.Slots.Games.Game263;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
    /// <summary>
    /// Relies on members inherited from BaseActionPlanBuilder (engine, lineModel, lineRenderer,
    /// wildActivator, anticipatorActivator, WildIcons, WildEnumerator, reelCount, animationName),
    /// and converts icon positions to a reel with position % reelCount and to a row with position /
    /// reelCount.
    /// </summary>
    internal class HippieHippoActionPlanBuilder : BaseActionPlanBuilder
    {
        /// <summary>
        /// Subtracted from a combined animation's Duration to time the popup delay, so the popup
        /// fires this much before the animation ends; the scatter builder can replace it with 2000
        /// when it adds a cycled wild run.
        /// </summary>
        private const int PopupDelay = 200;

        private readonly HippieHippoScatterMinigameComponent _minigameComponent;
        private readonly int _freeSpinsIndex;
        private readonly int _scatterIndex;
        private readonly string _scatterPlayAnimName;

        /// <summary>
        /// Set to true by BuildScatterLineAnimation and to false by BuildBonusLineAnimation when
        /// they arm the popup delay, then read when that delay completes.
        /// </summary>
        private bool _resumeSpin;

        public HippieHippoActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator,
            List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, HippieHippoScatterMinigameComponent minigameComponent, int freeSpinsIndex, int scatterIndex, string scatterPlayAnimName)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _minigameComponent = minigameComponent;
            _freeSpinsIndex = freeSpinsIndex;
            _scatterIndex = scatterIndex;
            _scatterPlayAnimName = scatterPlayAnimName;
        }

        /// <summary>
        /// Stopping wilds in parallel with the base start plan halts wild animations left over from
        /// the previous win presentation while the reels begin to spin.
        /// </summary>
        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            return new ParallelAction(BuildStopWildAnimations(), base.BuildStartSpinPlan(config, sounds, anticipatorConfig));
        }

        /// <summary>
        /// Calls Stop once for every wild icon on every reel, with -1 for the position and line
        /// fields, so two wild icons on five reels give ten calls; nothing is stopped when no wild
        /// activator was supplied.
        /// </summary>
        public AbstractIntervalAction BuildStopWildAnimations()
        {
            return new FuncAction(() =>
            {
                if (wildActivator == null)
                    return;
                foreach (var wildIcon in WildIcons)
                {
                    for (int reel = 0; reel < engine.ReelConfig.ReelCount; reel++)
                        wildActivator.Stop(new ReelActivatorParameters(reel, -1, wildIcon, -1));
                }
            }, true);
        }

        /// <summary>
        /// Returns the popup delay running in parallel with a sequence of steps: wild starts, the
        /// stop of the start-spin sound when there are no primary lines, line/sound/minigame
        /// animations, wild stops, and anticipator stops.
        /// </summary>
        public AbstractIntervalAction BuildScatterLineAnimation(bool isMinigame, bool isFreespins, List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var animationData = new AnimationLinesData();
            var primaryLines = new AnimationLinesDataItem();
            // Decodes each win line's first icon position into reel and row. For example, with
            // five reels, position 12 gives reel 2 and row 2. The query keeps the lines whose
            // drawable index at that cell is 1 or 5. The LINQ query is deferred, so it is
            // re-evaluated each time it is enumerated below.
            var scatterLines = winLines
                .Select(winLine => new { winLine, firstIcon = winLine.IconsIndexes[0]})
                .Select(a => new { a, reelIndex = a.firstIcon % reelCount})
                .Select(a => new { a, lineIndex = a.a.firstIcon / reelCount})
                .Select(a => new { a, drawIdx = viewReels[a.a.reelIndex][a.lineIndex]})
                .Where(a => a.drawIdx == 1 || a.drawIdx == 5)
                .Select(a => a.a.a.a.winLine);

            foreach(var line in winLines.Where(line => line.LineIndex > scatterLines.Select(s => s.LineIndex).DefaultIfEmpty(0).Last()))
                primaryLines.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            // Recorded here because primaryLines is replaced by a new item further down; it
            // decides whether the start-spin sound is stopped.
            bool primaryLinesCountIsZero = primaryLines.LinesBatch.Count == 0;
            animationData.Add(primaryLines);

            // Holds the icon positions of the first matched scatter line, or null when no line
            // matched.
            var scatterLine = scatterLines.Select(t => t.IconsIndexes).FirstOrDefault();
            var actions = new List<AbstractIntervalAction>();
            var actionsOnDone = new List<AbstractIntervalAction>();
            ReelActivatorParameters wildParameters = null;

            // For each reel that has a cell in any win line, walks every block of each wild icon.
            // It queues a start, a delay for the animation's length, and a matching stop, and
            // records the block in the first animation item.
            for (int i = 0; i < viewReels.Count; i++)
            {
                var reel = viewReels[i];
                foreach (var wildIcon in WildIcons)
                {
                    int wildIndex = reel.IndexOf(wildIcon);
                    while (wildIndex != -1 && ContainsReel(winLines, i))
                    {
                        int drawableIndex = WildEnumerator.GetIconIndex(wildIcon, i, wildIndex, viewReels);
                        int startIndex = WildEnumerator.GetIconPosition(wildIcon, i, wildIndex, viewReels);
                        // When a wild block is as tall as the reel, the whole column of the
                        // caller's viewReels is overwritten with the wild icon in place.
                        if (WildEnumerator.WildSize == reel.Count)
                        {
                            for (int lineIndex = 0; lineIndex < reel.Count; lineIndex++)
                                reel[lineIndex] = wildIcon;
                        }
                        animationData[0].Wilds.Add(i);
                        // wildParameters keeps the last wild found and later supplies the wild
                        // animation duration. The local copy gives each closure its own parameters
                        // instead of the reassigned variable.
                        wildParameters = new ReelActivatorParameters(i, startIndex, drawableIndex, wildIndex);
                        var parameters = wildParameters;
                        actions.Add(new FuncAction(() => wildActivator.Start(parameters), true));
                        actions.Add(ActionPlans.Delay(wildActivator.AnimationDuration(parameters)));
                        actionsOnDone.Add(new FuncAction(() => wildActivator.Stop(parameters), true));

                        animationData[0].IconsBatch.Add(new IconIndex(i, startIndex, drawableIndex, true));
                        // Resumes the search after the current block. For a block starting at row
                        // 0 with WildSize 2, the search starts at row 2; once the next row would
                        // be past the reel, the loop ends.
                        int nextIdx = startIndex + WildEnumerator.WildSize;
                        wildIndex = nextIdx < reel.Count ? reel.IndexOf(wildIcon, nextIdx) : -1;
                    }
                }
            }

            // The second item outlines each cell of the first scatter line in yellow and marks its
            // icon as animated, using the drawable index found at that cell.
            primaryLines = new AnimationLinesDataItem();
            if (scatterLine != null)
            {
                foreach (var scatter in scatterLine)
                {
                    primaryLines.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(scatter).Line));
                    var reelIndex = scatter%reelCount;
                    var position = scatter/reelCount;
                    var iconIndex = viewReels[reelIndex][position];
                    primaryLines.IconsBatch.Add(new IconIndex(reelIndex, position, iconIndex, true));
                }
            }

            animationData.Add(primaryLines);

            // Items containing the scatter drawable take the scatter-timing path below; items
            // containing the free-spins drawable are collected separately.
            var parallelAnimations = animationData.Where(d => d.IconsBatch.Any(b => b.DrawableIndex == _scatterIndex)).ToList();
            var cycleAnimations = animationData.Where(d => d.IconsBatch.Any(b => b.DrawableIndex == _freeSpinsIndex)).ToList();

            // The wild start actions and their delays run in parallel, so this step lasts as long
            // as the longest wild animation.
            var parallelActions = new List<AbstractIntervalAction> { new ParallelAction(actions) };
            if (primaryLinesCountIsZero) parallelActions.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));

            var onDoneActions = new List<AbstractIntervalAction> {
                new ParallelAction(
                    StartScattertLineAnimations(engine, lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, wildActivator),
                    ReelsEngine.BaseGame.ActionPlans.Sounds.StartLineSound(engine, animationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator),
                    _minigameComponent.BuildMiniGameAnimation()
                )
            };

            // The default of PopupDelay stays in force unless a scatter item exists and the first
            // item has both lines and a wild.
            int delayAfterPopupShow = PopupDelay;

            if (parallelAnimations.Any())
            {
                // scatterIndex here is the highest reel among the scatter item's icons. Concat
                // with 0 keeps Max from throwing on an empty batch. That value is passed as the
                // first argument to Icon to read the scatter play animation's duration.
                var scatterIndex = parallelAnimations[0].IconsBatch.Select(iconIndex => iconIndex.Reel).Concat(new[] { 0 }).Max();
                var scatterComponent = engine.IconModel.Icon(scatterIndex, _scatterIndex, true);
                var scatterAnimation = scatterComponent.Actions[(FastString)_scatterPlayAnimName];
                float minScatterScatterAnimationDuration = scatterAnimation.Duration;
                if (animationData[0].LinesBatch.Count > 0 )
                {
                    var wild = animationData[0].IconsBatch.FindAll(p => WildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                    if (wild != null && wildParameters!=null)
                    {
                        // The popup is moved 2000 earlier, and a cycled wild run sized from the
                        // scatter and wild durations joins the parallel popup and line animation.
                        delayAfterPopupShow = 2000;
                        var wildMinAnimationDuration = wildActivator.AnimationDuration(wildParameters);
                        if (parallelAnimations.Any())
                        {
                            onDoneActions.Add(BuildCycledWildAnimation(animationData[0], minScatterScatterAnimationDuration, wildMinAnimationDuration));
                        }
                        else if (cycleAnimations.Any())
                        {
                            onDoneActions.Add(BuildCycledWildAnimation(animationData[0], minScatterScatterAnimationDuration, wildMinAnimationDuration));
                        }
                    }
                }
            }

            var parallelPopupAndLineAnimation = new ParallelAction(onDoneActions);
            // Ends delayAfterPopupShow before the combined animation ends. For example, a Duration
            // of 5000 with the default of 200 gives 4800.
            var onPopupFinished = ReelsEngine.BaseGame.ActionPlans.Delay(parallelPopupAndLineAnimation.Duration - delayAfterPopupShow);

            // Only the minigame case hooks the popup callback, passing true to ShowPopup.
            if (isMinigame)
            {
                _resumeSpin = true;
                onPopupFinished.Done += ScatterLineOnActionDone;
            }

            parallelActions.Add(parallelPopupAndLineAnimation);
            // In a minigame outside free spins, the queued wild stops are left out, so those wild
            // animations keep running after this plan.
            if (!isMinigame || isFreespins)
                parallelActions.Add(new ParallelAction(actionsOnDone));
            parallelActions.Add(BuildStopAnticipatorAnimations(anticipatorConfig));

            // The popup delay starts with the whole sequence, not with the animation step, so it
            // counts from the beginning of the plan.
            return new ParallelAction(new SequenceAction(parallelActions), onPopupFinished);
        }

        /// <summary>
        /// Runs the anticipation spin stop and then the fade-out of the start-spin sound, in order.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            var actions = new List<AbstractIntervalAction> { BonusBlinkActionBlanBuilder.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds), ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())};
            return new SequenceAction(actions, true);
        }

        private void ScatterLineOnActionDone()
        {
            _minigameComponent.ShowPopup(_resumeSpin);
        }

        /// <summary>
        /// Plays win lines and highlighted cells with drawable 5 first, then the cells with
        /// drawable 0, and may arm the popup with false.
        /// </summary>
        public AbstractIntervalAction BuildBonusLineAnimation(bool isMinigame, IEnumerable<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var animationData = new AnimationLinesData();
            var animationScatterData = new AnimationLinesData();
            var additionalLines = new AnimationLinesDataItem();
            var scatterLines = new AnimationLinesDataItem();
            List<int> scatterIcons = new List<int>();
            // True when three or more reels contain drawable 1; in that case the first animation
            // phase is replaced by an empty action and no popup is armed.
            bool containsCycledWildOnThirdReel = viewReels.Count(r => r.Contains(1)) >= 3;
            // Every win line contributes its positions to scatterIcons, but line index 0 adds no
            // drawn line; the others use the zero-based LineIndex - 1.
            foreach (var winLine in winLines)
            {
                if (winLine.LineIndex != 0)
                    additionalLines.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                scatterIcons.AddRange(winLine.IconsIndexes);
            }
            animationData.Add(additionalLines);
            // scatterLines is added here while still empty and filled below. Adding it again after
            // the loop puts the same item object at both indexes.
            animationScatterData.Add(scatterLines);

            additionalLines = new AnimationLinesDataItem();
            // Cells whose drawable is 5 go to the second item of animationData, cells with
            // drawable 0 go to scatterLines, and all other cells are skipped.
            foreach (int scatter in scatterIcons)
            {
                int reelIndex = scatter % reelCount;
                int position = scatter / reelCount;
                int iconIndex = viewReels[reelIndex][position];
                if (iconIndex == 0 || iconIndex == 5)
                {
                    if (iconIndex == 5)
                    {
                        additionalLines.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(scatter).Line));
                        additionalLines.IconsBatch.Add(new IconIndex(reelIndex, position, iconIndex, true));
                    }
                    else
                    {
                        scatterLines.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(scatter).Line));
                        scatterLines.IconsBatch.Add(new IconIndex(reelIndex, position, iconIndex, true));
                    }
                }
            }
            animationData.Add(additionalLines);
            animationScatterData.Add(scatterLines);
            {
                var parallelAction = new ParallelAction(
                    ActionPlans.Line.StartLineAnimations(engine, lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                    ReelsEngine.BaseGame.ActionPlans.Sounds.StartLineSound(engine, animationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator),
                    _minigameComponent.BuildMiniGameAnimation());
                // Fires PopupDelay before the line, sound and minigame animation finishes, counted
                // from the start of the first phase.
                var popupDelay = ReelsEngine.BaseGame.ActionPlans.Delay(parallelAction.Duration - PopupDelay);

                // The animations and popup delay run only for a minigame without the three-reel
                // condition; otherwise the first phase is an EmptyAction and only the drawable-0
                // animation plays.
                AbstractIntervalAction onDoneAction = !isMinigame || containsCycledWildOnThirdReel ? (AbstractIntervalAction)new EmptyAction() : new ParallelAction(parallelAction, popupDelay);

                var actions = new List<AbstractIntervalAction>
                        {
                            onDoneAction,
                            new ParallelAction(
                            ActionPlans.Line.StartLineAnimations(engine, lineRenderer, animationScatterData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                            ReelsEngine.BaseGame.ActionPlans.Sounds.StartLineSound(engine, animationScatterData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)
                            )
                        };

                // Uses the same condition as the first phase, so the callback is hooked only to a
                // delay that actually runs.
                if (isMinigame && !containsCycledWildOnThirdReel)
                {
                    _resumeSpin = false;
                    popupDelay.Done += ScatterLineOnActionDone;
                }

                return new SequenceAction(actions);
            }
        }

        /// <summary>
        /// Builds one sequence. The first item draws its lines, restarts cycle animations on its
        /// wild reels and blinks. Each later item starts the "repeated" animation on its animated
        /// icons, draws its lines, blinks, then stops those animations and clears the lines.
        /// Returns an EmptyAction when nothing was queued.
        /// </summary>
        private static AbstractIntervalAction StartScattertLineAnimations(ReelEngine engine, IReelsLinesObject renderer, AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations,
            ICollection<int> wildIcons, IReelAnimationActivator wildActivator = null)
        {
            float wildAnimationDuration = 0;
            // The same blink instance is reused for every item, either on its own or wrapped in a
            // TimedAction.
            AbstractIntervalAction loopBlink = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
            var actions = new List<AbstractIntervalAction>();

            if (animationData[0].LinesBatch.Count > 0)
            {
                actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));
                if (wildActivator != null && animationData[0].Wilds.Count > 0)
                {
                    // The first wild icon in the item supplies the cycle duration that bounds the
                    // blink. When there are wilds but none of their icons is found, the duration
                    // stays 0 and the blink runs untimed.
                    var wildData = animationData[0].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                    if (wildData != null)
                    {
                        var wildParameters = new ReelActivatorParameters(wildData.Reel, wildData.Line, wildData.DrawableIndex, WildActivator.CycleAnimation);
                        wildAnimationDuration = wildActivator.AnimationDuration(wildParameters);
                    }
                    actions.Add(new FuncAction(() =>
                    {
                        foreach (var wld in animationData[0].Wilds)
                        {
                            var data = animationData[0].IconsBatch.FindAll(p => p.Reel == wld);
                            foreach (var item in data)
                            {
                                wildActivator.Start(new ReelActivatorParameters(item.Reel, item.Line, item.DrawableIndex, WildActivator.CycleAnimation));
                            }
                        }
                    }, true));
                }
                // The blink is cut to the wild cycle length when one is known; otherwise it runs
                // its own iterations.
                actions.Add(wildAnimationDuration > 0 ? new TimedAction(loopBlink, wildAnimationDuration) : loopBlink);
            }
            for (int i = 1; i < animationData.Count; i++)
            {
                wildAnimationDuration = 0;
                var addedIcons = new HashSet<IconIndex>(animationData[i - 1].IconsBatch);
                addedIcons.ExceptWith(animationData[i].IconsBatch);

                var prewIcons = new HashSet<IconIndex>(animationData[i].IconsBatch);
                prewIcons.ExceptWith(addedIcons);

                foreach (var icon in animationData[i].IconsBatch)
                {
                    if (icon.IsAnimated)
                    {
                        // The icon component is looked up on reel 0 for the drawable, and the
                        // duration of the named animation raises the running maximum. When the
                        // item has wilds, the wild cycle duration then replaces that maximum.
                        var component = engine.IconModel.Icon(0, icon.DrawableIndex, true);
                        FastString repeatAnim = FastString.Make("repeated");
                        AbstractIntervalAction action;
                        if (component != null && component.Actions.TryGetValue(animation, out action) && action.Duration > wildAnimationDuration)
                        {
                            wildAnimationDuration = action.Duration;
                        }
                        if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                        {
                            var wildData = animationData[i].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                            if (wildData != null)
                            {
                                var wildParameters = new ReelActivatorParameters(icon.Reel, wildData.Line, wildData.DrawableIndex, WildActivator.CycleAnimation);
                                wildAnimationDuration = wildActivator.AnimationDuration(wildParameters);
                            }
                        }

                        actions.Add(ActionPlans.Line.StartAnimationOnIcon(engine, icon.Reel, icon.Line, repeatAnim));
                    }
                    else if (wildActivator != null)
                    {
                        var wildParameters = new ReelActivatorParameters(icon.Reel, icon.Line, icon.DrawableIndex, WildActivator.CycleAnimation);
                        wildAnimationDuration = wildActivator.AnimationDuration(wildParameters);
                    }
                }
                actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
                actions.Add(wildAnimationDuration > 0 ? new TimedAction(loopBlink, wildAnimationDuration) : loopBlink);
                // Stops "repeated" on every icon of the item, including icons that were not
                // animated, before the lines are cleared.
                actions.AddRange(animationData[i].IconsBatch.Select(iconIndex => ActionPlans.Line.StopAnimationOnIcon(engine, iconIndex.Reel, iconIndex.Line, (FastString)"repeated")));
                actions.Add(ActionPlans.Line.ClearLines(renderer));
            }
            if (actions.Count > 0)
                return new SequenceAction(actions);
            return new EmptyAction();
        }

        /// <summary>
        /// Repeats wild cycles (int)(mainDuration / wildDuration) + 5 times; a main duration of 3.0
        /// with a wild duration of 1.2 gives 2 + 5 = 7. Each cycle starts the wilds and waits
        /// wildDuration. Each cycle except the last also stops them, so the final cycle is left
        /// running.
        /// </summary>
        private AbstractIntervalAction BuildCycledWildAnimation(AnimationLinesDataItem animData, float mainDuration, float wildDuration)
        {
            var actions = new List<AbstractIntervalAction>();
            int linesCount = (int)(mainDuration / wildDuration) + 5;
            Action startAction = () =>
            {
                // The wild icons are resolved when the action runs, not when the plan is built, so
                // they reflect animData at that moment.
                var data = animData.Wilds.SelectMany(wld => animData.IconsBatch.FindAll(p => p.Reel == wld));
                foreach (var item in data)
                {
                    wildActivator.Start(new ReelActivatorParameters(item.Reel, item.Line, item.DrawableIndex, WildActivator.CycleAnimation));
                }
            };
            Action stopAction = () =>
            {
                var data = animData.Wilds.SelectMany(wld => animData.IconsBatch.FindAll(p => p.Reel == wld));
                foreach (var item in data)
                {
                    wildActivator.Stop(new ReelActivatorParameters(item.Reel, item.Line, item.DrawableIndex, WildActivator.CycleAnimation));
                }
            };
            for (int lineIndex = 0; lineIndex < linesCount; lineIndex++)
            {
                actions.Add(new FuncAction(startAction, true));
                actions.Add(ActionPlans.Delay(wildDuration));
                if (lineIndex != linesCount - 1)
                    actions.Add(new FuncAction(stopAction, true));
            }

            return new SequenceAction(actions);
        }

        /// <summary>
        /// True when any win line has a position whose reel, position % reelCount, equals the given
        /// reel.
        /// </summary>
        private bool ContainsReel(IEnumerable<Line> winLines, int reel)
        {
            return winLines.Any(line => line.IconsIndexes.Select(idx => idx % reelCount).Any(reelIndex => reelIndex == reel));
        }
    }
}
