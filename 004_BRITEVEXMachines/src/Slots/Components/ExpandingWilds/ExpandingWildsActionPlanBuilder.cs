/*
 * Builds the timed action plans a slot machine runs at spin start and while presenting payline,
 * free-spin, scatter and bonus wins, with special handling for wild symbols that can fill a whole
 * reel. Each Build*Animation method fills an AnimationLinesData whose first item holds every
 * winning line at once and whose later items hold one line or symbol group each.
 * CollectWildsActions adds the wild start and stop actions, and it may overwrite the passed view
 * reels so a full-height wild reads as wild in every row. StartLineAnimations and StartLineSound
 * turn that data into two sequences that run in parallel: the summary item goes through the
 * ProcessWinningLines* methods, and the rest go through the ProcessSingleLine* methods one after
 * another. Wild start actions run first, the win presentation in the middle and wild stop actions
 * last.
 */
#region Using Directives

using Evtero;
using Evtero.Actions;
using Evtero.Graphics;
using Evtero.Scene;

using ReelsEngine;
using ReelsEngine.Actions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

using BRITEVEX.Machines.Slots.Games.Common;

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    /// <summary>
    /// Specializes the inherited expanding-wild plan builder; its engine, line model, activators,
    /// reelCount and lineExcluder come from the base type and are shared by every plan it builds.
    /// </summary>
    internal class ExpandingWildsActionPlanBuilder : OldExpandingWildActionPlanBuilder
    {
        /// <summary>
        /// Passes every dependency to the base constructor unchanged; no extra state is kept here.
        /// </summary>
        public ExpandingWildsActionPlanBuilder(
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
        /// Puts a step that halts any wild animation left from the previous presentation in front
        /// of the inherited start-spin plan, so new reels do not spin under a wild that is still
        /// playing.
        /// </summary>
        public override AbstractIntervalAction BuildStartSpinPlan(
            ISpinConfig config,
            IReelSoundModel sounds,
            IAnticipationConfig anticipatorConfig)
        {
            //here we stops wild activator animations if its currently in the air.
            return new SequenceAction(
                new FuncAction(
                    () =>
                    {
                        // With no wild activator there is nothing to stop, and the step does
                        // nothing.
                        if (wildActivator != null)
                        {
                            // Stops are sent for every reel, row and wild icon, whether or not a
                            // wild is actually shown there, so no earlier state has to be tracked.
                            for (var reel = 0; reel < engine.ReelConfig.ReelCount; reel++)
                            {
                                for (var i = 0; i < engine.ReelConfig.LineCount; i++)
                                {
                                    foreach (var icon in WildIcons)
                                    {
                                        // Two stops are sent per position, one with 0 and one with
                                        // WildActivator.CycleAnimation as the last parameter, so
                                        // the looping cycle animation started by
                                        // CollectWildsActions and ProcessWinningLinesAnimations is
                                        // halted as well.
                                        wildActivator.Stop(
                                            new ReelActivatorParameters(reel, i, icon, 0));
                                        wildActivator.Stop(
                                            new ReelActivatorParameters(
                                                reel,
                                                i,
                                                icon,
                                                WildActivator.CycleAnimation));
                                    }
                                }
                            }
                        }
                    }),
                base.BuildStartSpinPlan(config, sounds, anticipatorConfig));
        }

        /// <summary>
        /// Builds the per-line item for one payline. Each winning icon gets an outline in the
        /// line's colour, the part of the line path covered by those outlines is cut away, and the
        /// rest of the path is added as a white polyline.
        /// </summary>
        protected AnimationLinesDataItem MakeExcludedLineDataItem(
            Line winLine,
            List<List<int>> viewReels,
            List<int> wildIcons)
        {
            var lineData = new AnimationLinesDataItem();
            // Line.LineIndex counts paylines from 1 and uses 0 for wins that are not on a payline,
            // so the line model is read at LineIndex - 1; callers only pass lines with a non-zero
            // index.
            var realLineIndex = winLine.LineIndex - 1;

            var currentLine = lineModel.GetLineData(realLineIndex);
            var lineColor = lineModel.GetLine(realLineIndex).Line.Vertices[0].Color;
            var lineWidth = lineModel.GetLine(realLineIndex).Line.Width;

            foreach (var iconIndex in winLine.IconsIndexes)
            {
                // Icon indexes run row by row across the reels: with reelCount 5, index 12 maps to
                // reel 2 (12 % 5) and row 2 (12 / 5).
                int reel = iconIndex % reelCount;
                int line = iconIndex / reelCount;
                var drawableIndex = viewReels[reel][line];

                // A wild that fills its whole reel (WildSize equal to the reel height) gets the
                // reel-bound frame and is marked not animated, because the wild activator animates
                // it; any other icon gets its own symbol frame and is marked animated.
                // CollectWildsActions has already filled such reels with the wild icon, so every
                // row of that reel takes this branch.
                if (wildIcons.Contains(drawableIndex)
                    && WildEnumerator.WildSize == viewReels[reel].Count)
                {
                    lineData.IconsBatch.Add(new IconIndex(reel, line, drawableIndex, false));
                    // Setting Color changes the line model's frame object, so the frame keeps this
                    // line's colour until another line recolours it.
                    lineModel.GetReelBoundLine(reel, iconIndex).Color = lineColor;
                    // Each frame's shape is removed from the remaining line path, so the white
                    // line drawn at the end does not cross the outlined icons.
                    currentLine = lineExcluder.Exclude(
                        currentLine,
                        lineModel.GetReelBoundLineData(reel, iconIndex));
                    lineData.LinesBatch.Add(
                        new ColoringLine(lineColor, lineModel.GetReelBoundLine(reel, iconIndex).Line));
                }
                else
                {
                    lineData.IconsBatch.Add(new IconIndex(reel, line, drawableIndex, true));
                    lineModel.GetSymbolBoundLine(iconIndex).Color = lineColor;
                    currentLine = lineExcluder.Exclude(currentLine, lineModel.GetSymbolBoundLineData(iconIndex));
                    lineData.LinesBatch.Add(
                        new ColoringLine(lineColor, lineModel.GetSymbolBoundLine(iconIndex).Line));
                }
            }

            // What is left of the payline after all exclusions is drawn in white at the original
            // line width.
            lineData.LinesBatch.Add(new ColoringLine(Color.White, new Polyline(currentLine, lineWidth, false)));

            return lineData;
        }

        /// <summary>
        /// Auto-spin wins are presented the same way as free-spin wins, including the no-win delay.
        /// </summary>
        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IReelSoundModel sounds)
        {
            return BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
        }

        /// <summary>
        /// Presents a normal spin's win: all lines together with the wilds, then one line at a
        /// time, repeated, while the line sounds play alongside.
        /// </summary>
        public override AbstractIntervalAction BuildRegularLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IReelSoundModel sounds)
        {
            var animationData = new AnimationLinesData();
            var lineData = new AnimationLinesDataItem();

            // The summary item shows every payline at once; lines with index 0 are not paylines
            // and are skipped.
            foreach (var winLine in winLines.Where(line => line.LineIndex != 0))
            {
                lineData.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
            }

            animationData.Add(lineData);

            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();

            var wildsList = new List<int>();
            // Must run before the per-line loop below. It fills full-height wild reels in
            // viewReels and adds the wild icons to the summary item, and the per-line items then
            // read those changed reels. wildsList receives one reel number per wild found.
            CollectWildsActions(viewReels, winLines, wildsList, startWilds, stopWilds, lineData);

            // Each win line with a non-zero index yields exactly one per-line item. The inserted
            // list stops the nested loops after the first wild match, and the check below adds the
            // item when no wild was found; both paths build the same item.
            foreach (var winLine in winLines)
            {
                if (winLine.LineIndex != 0)
                {
                    var inserted = new List<int>();
                    foreach (var wildIcon in WildIcons)
                    {
                        foreach (int index in winLine.IconsIndexes)
                        {
                            int reel = index % reelCount;
                            int line = index / reelCount;
                            if (viewReels[reel][line] == wildIcon && !inserted.Any())
                            {
                                lineData = MakeExcludedLineDataItem(winLine, viewReels, WildIcons);
                                animationData.Add(lineData);
                                inserted.Add(wildIcon);
                            }
                        }
                    }
                    if (!inserted.Any())
                    {
                        lineData = MakeExcludedLineDataItem(winLine, viewReels, WildIcons);
                        animationData.Add(lineData);
                    }
                }
            }

            // Every item, not just the summary, gets the reels holding wilds.
            // ProcessSingleLineAnimations and ProcessSingleLinesSound use them to time each line
            // by the wild cycle animation.
            foreach (var batch in animationData)
            {
                batch.Wilds.AddRange(wildsList);
            }

            // Order matters: the wild start animations finish first, then the line presentation
            // repeats with its sound in parallel, and only then are the wilds stopped.
            var actions = new List<AbstractIntervalAction>
                          {
                              new ParallelAction(startWilds),
                              new ParallelAction(
                                  new RepeatAction(
                                      StartLineAnimations(
                                          lineRenderer,
                                          animationData,
                                          animationName,
                                          config.BlinkDuration,
                                          config.BlinkIterations,
                                          WildIcons,
                                          WildEnumerator,
                                          viewReels)),
                                  StartLineSound(
                                      animationData,
                                      animationName,
                                      config.BlinkDuration,
                                      config.BlinkIterations,
                                      sounds,
                                      WildIcons,
                                      WildEnumerator,
                                      viewReels)),
                              new ParallelAction(stopWilds)
                          };
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Presents a free-spin or auto-spin win: the wilds, then all paylines together under the
        /// win sound, with no per-line step.
        /// </summary>
        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IReelSoundModel sounds)
        {
            // With no wins, the plan is only a wait of NoWinDelay.
            if (winLines.Count == 0)
            {
                return ActionPlans.Delay(config.NoWinDelay);
            }

            var animationData = new AnimationLinesData();
            var lineData = new AnimationLinesDataItem();

            foreach (var winLine in winLines.Where(line => line.LineIndex != 0))
            {
                lineData.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
            }

            animationData.Add(lineData);

            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();
            // Wild reels are written straight into the summary item's Wilds. Because the data
            // holds only the summary item, StartLineAnimations runs just the summary presentation,
            // and the single-line loop does nothing.
            CollectWildsActions(viewReels, winLines, animationData[0].Wilds, startWilds, stopWilds, lineData);

            // The win sound starts after the wild start actions and stops only after the wild stop
            // actions, so it covers the whole presentation.
            var actions = new List<AbstractIntervalAction>
                          {
                              new ParallelAction(startWilds),
                              ActionPlans.Sounds.Play(sounds.GetWinSound()),
                              StartLineAnimations(
                                  lineRenderer,
                                  animationData,
                                  animationName,
                                  config.BlinkDuration,
                                  config.BlinkIterations,
                                  WildIcons,
                                  WildEnumerator,
                                  viewReels),
                              new ParallelAction(stopWilds),
                              ActionPlans.Sounds.Stop(sounds.GetWinSound())
                          };
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Presents a scatter win. The summary item holds the wilds and paylines, a second item
        /// frames every scatter symbol in yellow, and the anticipation animations are stopped at
        /// the end.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IAnticipationConfig anticipatorConfig,
            IReelSoundModel sounds)
        {
            var animationData = new AnimationLinesData();
            var lineData = new AnimationLinesDataItem();

            foreach (var winLine in winLines.Where(line => line.LineIndex != 0))
            {
                lineData.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
            }

            // Read before wild handling adds to the summary item, so it tells whether any payline
            // was part of this win.
            var linesEmpty = lineData.LinesBatch.Count == 0;

            animationData.Add(lineData);

            List<int> scatterIndexes = null;
            // The scatter win is the first non-payline win (index 0) whose first icon shows a
            // scatter symbol.
            var scatterLine = winLines.FirstOrDefault(
                p => p.LineIndex == 0
                     && ScatterIcons.Contains(viewReels[p.IconsIndexes[0] % reelCount][p.IconsIndexes[0] / reelCount]));
            if (scatterLine != null)
            {
                if (scatterLine.IconsIndexes != null)
                {
                    scatterIndexes = scatterLine.IconsIndexes;
                }
            }

            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();
            CollectWildsActions(viewReels, winLines, animationData[0].Wilds, startWilds, stopWilds, lineData);

            // A fresh item is made for the scatter symbols; the summary item keeps its lines and
            // wild icons.
            lineData = new AnimationLinesDataItem();

            if (scatterIndexes != null)
            {
                foreach (int index in scatterIndexes)
                {
                    // Scatter symbols are framed in yellow and marked animated, so
                    // ProcessSingleLineAnimations plays their "repeated" animation. If no scatter
                    // win was found, the item stays empty but is still added.
                    lineData.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));
                    int reel = index % reelCount;
                    int line = index / reelCount;
                    int drawableIndex = viewReels[reel][line];
                    lineData.IconsBatch.Add(new IconIndex(reel, line, drawableIndex, true));
                }
            }

            animationData.Add(lineData);

            var actions = new List<AbstractIntervalAction>
                          {
                              new ParallelAction(startWilds)
                          };

            // When the win has no payline, the start-spin sound is stopped right away, before the
            // presentation begins.
            if (linesEmpty)
            {
                actions.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            }

            // Line animations and their sound run side by side; the wilds are stopped afterwards
            // and the anticipation animations last.
            actions.AddRange(
                new List<AbstractIntervalAction>
                {
                    new ParallelAction(
                        StartLineAnimations(
                            lineRenderer,
                            animationData,
                            animationName,
                            config.BlinkDuration,
                            config.BlinkIterations,
                            WildIcons,
                            WildEnumerator,
                            viewReels),
                        StartLineSound(
                            animationData,
                            animationName,
                            config.BlinkDuration,
                            config.BlinkIterations,
                            sounds,
                            WildIcons,
                            WildEnumerator,
                            viewReels)),
                    new ParallelAction(stopWilds),
                    BuildStopAnticipatorAnimations(anticipatorConfig)
                });
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Presents a bonus win like the scatter win, but the second item frames every winning icon
        /// whose drawable index is 0.
        /// </summary>
        public override AbstractIntervalAction BuildBonusLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IAnticipationConfig anticipatorConfig,
            IReelSoundModel sounds)
        {
            var animationData = new AnimationLinesData();
            var lineData = new AnimationLinesDataItem();

            var winIcons = new List<int>();

            // Icons of all win lines are gathered, including those of non-payline wins, while only
            // payline wins add a line.
            foreach (var winLine in winLines)
            {
                if (winLine.LineIndex != 0)
                {
                    lineData.LinesBatch.Add(lineModel.GetLine(winLine.LineIndex - 1));
                }
                winIcons.AddRange(winLine.IconsIndexes);
            }

            animationData.Add(lineData);

            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();
            CollectWildsActions(viewReels, winLines, animationData[0].Wilds, startWilds, stopWilds, lineData);

            lineData = new AnimationLinesDataItem();

            foreach (var index in winIcons)
            {
                int reel = index % reelCount;
                int line = index / reelCount;
                int drawableIndex = viewReels[reel][line];
                // Only icons with drawable index 0 get a yellow frame and are marked animated;
                // other winning icons are left out of the second item.
                if (drawableIndex == 0)
                {
                    lineData.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));
                    lineData.IconsBatch.Add(new IconIndex(reel, line, drawableIndex, true));
                }
            }

            animationData.Add(lineData);

            // Same order as the scatter plan: wilds start, lines and sound run in parallel, then
            // wilds stop.
            var actions = new List<AbstractIntervalAction>
                          {
                              new ParallelAction(startWilds),
                              new ParallelAction(
                                  StartLineAnimations(
                                      lineRenderer,
                                      animationData,
                                      animationName,
                                      config.BlinkDuration,
                                      config.BlinkIterations,
                                      WildIcons,
                                      WildEnumerator,
                                      viewReels),
                                  StartLineSound(
                                      animationData,
                                      animationName,
                                      config.BlinkDuration,
                                      config.BlinkIterations,
                                      sounds,
                                      WildIcons,
                                      WildEnumerator,
                                      viewReels)),
                              new ParallelAction(stopWilds)
                          };
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Finds the wilds shown on reels that take part in the win. It adds their icons to item
        /// and their reel numbers to wildsList, and builds start and stop actions for each one. The
        /// start actions are padded so that all of them end together.
        /// </summary>
        protected virtual void CollectWildsActions(
            List<List<int>> viewReels,
            List<Line> winLines,
            List<int> wildsList,
            List<AbstractIntervalAction> startWilds,
            List<AbstractIntervalAction> stopWilds,
            AnimationLinesDataItem item)
        {
            // Each entry holds the activator parameters, the activator, the length of its first
            // animation and the action that starts it.
            var cachedWilds = new List<Tuple<ReelActivatorParameters, IReelAnimationActivator, float, AbstractIntervalAction
                >>();

            // viewReels is indexed by reel, and each inner list by row; rows in it may be
            // overwritten below.
            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                var reelIcons = viewReels[reel];
                foreach (var wildIcon in WildIcons)
                {
                    // NOTE: Начинаем с первой инструкции, затем переводим начало персонажа через размер и проверяем снова
                    // и так до тех пор, пока элемент в ленте существует и пока он помечен как выигрышный
                    for (var index = reelIcons.IndexOf(wildIcon);
                         index != -1 && ContainsReel(winLines, reel);)
                    {
                        // The activator id and the row the wild is anchored on come from the wild
                        // enumerator, not from the raw search position.
                        var wildActivatorId = WildEnumerator.GetIconIndex(wildIcon, reel, index, viewReels);
                        var iconPosition = WildEnumerator.GetIconPosition(wildIcon, reel, index, viewReels);

                        //if character is bigger then one icon then mark all of icons with current icon index so
                        // we will see it further when creating animation data for reel
                        if (WildEnumerator.WildSize == reelIcons.Count)
                        {
                            // Fills the whole column with the wild, so later reads of viewReels,
                            // such as by the per-line items, see a wild in every row of this reel.
                            // This changes the caller's list.
                            for (var i = 0; i < reelIcons.Count; i++)
                            {
                                reelIcons[i] = wildIcon;
                            }
                        }

                        // A reel is added once per wild found, so it can appear more than once.
                        wildsList.Add(reel);

                        //завернём и параметры и активатор в кортеж, чтобы активация могла быть выполнена из другого потока
                        var activatorParameters = new ReelActivatorParameters(reel, iconPosition, wildActivatorId, index);
                        // The duration is read while building, so the padding below can be worked
                        // out before anything plays.
                        cachedWilds.Add(
                            new Tuple<ReelActivatorParameters, IReelAnimationActivator, float, AbstractIntervalAction
                                >(
                                activatorParameters,
                                wildActivator,
                                wildActivator.AnimationDuration(activatorParameters),
                                new FuncAction(() => wildActivator.Start(activatorParameters))));
                        // Each stop action captures its own parameters, declared inside the loop,
                        // so it stops exactly the wild it was built for.
                        stopWilds.Add(new FuncAction(() => wildActivator.Stop(activatorParameters)));

                        // The icon is stored marked animated under the activator id;
                        // ProcessWinningLinesAnimations later restarts icons on the wild reels
                        // from this batch.
                        item.IconsBatch.Add(new IconIndex(reel, iconPosition, wildActivatorId, true));

                        // The next search starts past the rows this wild occupies, so one tall
                        // wild is handled once. With WildSize 3 anchored at row 0 on a 3-row reel,
                        // nextIndex is 3 and the search ends.
                        var nextIndex = iconPosition + WildEnumerator.WildSize;
                        index = nextIndex < reelIcons.Count
                                    ? reelIcons.IndexOf(wildIcon, nextIndex)
                                    : -1;
                    }
                }
            }

            //Кэшируем время. И после запускаем параллельно SequenceAction {ParallelAction(Cached wild), SeriesAction(Delay, startWild)}
            if (cachedWilds.Any())
            {
                // The longest first animation sets the length every start entry is padded to.
                var maxDuration = cachedWilds.Max(a => a.Item3);
                foreach (var entry in cachedWilds)
                {
                    // Starting the wild and waiting its own duration in parallel makes the entry
                    // last exactly that long.
                    AbstractIntervalAction parallelAction = new ParallelAction(entry.Item4, ActionPlans.Delay(entry.Item3));

                    // For example, durations of 2.0 and 1.5 give 0.5 here for the shorter wild and
                    // 0 for the longer one.
                    var deltaTime = maxDuration - entry.Item3;

                    // The small tolerance treats float rounding as equal length, so the longest
                    // wild gets no padding step.
                    if (Math.Abs(deltaTime) > 0.00001f)
                    {
                        var act = entry;
                        // A shorter wild switches to its cycle animation and then waits out the
                        // difference. With 1.5 and 2.0, it plays for 1.5, starts cycling and waits
                        // 0.5, so it ends together with the 2.0 wild.
                        parallelAction =
                            new SeriesAction(
                                parallelAction,
                                new FuncAction(
                                    () => act.Item2.Start(
                                        new ReelActivatorParameters(
                                            act.Item1.ReelNumber,
                                            act.Item1.IconPosition,
                                            act.Item1.IconIndex,
                                            WildActivator.CycleAnimation))),
                                ActionPlans.Delay(deltaTime));
                    }

                    // Callers wrap these in one ParallelAction, so the wild phase lasts
                    // maxDuration.
                    startWilds.Add(parallelAction);
                }
            }
        }

        #region Overridden methods

        /// <summary>
        /// Adds the summary presentation: it draws all winning lines, restarts the wild cycle
        /// animation on the wild reels, and, when wilds are present, blinks for the cycle's length.
        /// </summary>
        public override void ProcessWinningLinesAnimations(
            List<AbstractIntervalAction> actions,
            AbstractIntervalAction blinkAction,
            IReelsLinesObject renderer,
            AnimationLinesDataItem animationDataItem,
            FastString animation,
            float blinkDuration,
            int blinkIterations,
            List<int> wildIcons,
            IWildEnumerator wildEnumerator,
            List<List<int>> viewReels)
        {
            var wildsAnimationDuration = 0f;

            // Lines are added before the blink so the blink has something to show; they are not
            // cleared here.
            actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationDataItem.LinesBatch));

            if (animationDataItem.Wilds.Count > 0)
            {
                // Only the first wild icon in the batch is used to read the duration; the other
                // wilds do not change it.
                var firstWildIcon = animationDataItem.IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex))
                    .FirstOrDefault();
                if (firstWildIcon != null && wildActivator != null)
                {
                    wildsAnimationDuration = wildActivator.AnimationDuration(
                        new ReelActivatorParameters(
                            firstWildIcon.Reel,
                            firstWildIcon.Line,
                            firstWildIcon.DrawableIndex,
                            WildActivator.CycleAnimation));

                    // The start runs when the sequence reaches it, not while building, so the
                    // wilds switch to cycling right before the blink.
                    actions.Add(
                        new FuncAction(
                            () =>
                            {
                                // Every icon in the batch that sits on a wild reel is started with
                                // the cycle animation and its stored drawable index.
                                foreach (var wld in animationDataItem.Wilds)
                                {
                                    var wldWild = wld;
                                    var wilds =
                                        animationDataItem.IconsBatch.FindAll(p => p.Reel == wldWild);
                                    foreach (var wildIcon in wilds)
                                    {
                                        wildActivator.Start(
                                            new ReelActivatorParameters(
                                                wildIcon.Reel,
                                                wildIcon.Line,
                                                wildIcon.DrawableIndex,
                                                WildActivator.CycleAnimation));
                                    }
                                }
                            }));
                }
            }

            // Without wilds, or without a wild icon or activator, the blink runs with its own
            // length; otherwise it is wrapped in a TimedAction with the cycle duration.
            actions.Add(
                wildsAnimationDuration > 0
                    ? new TimedAction(blinkAction, wildsAnimationDuration)
                    : blinkAction);
        }

        /// <summary>
        ///    This method is the only way how we could run Character animation on wild icon
        ///    if it already was an animation at the moment when we occured it.
        /// </summary>
        public override AbstractIntervalAction StartLineAnimations(
            IReelsLinesObject renderer,
            AnimationLinesData animationData,
            FastString animation,
            float blinkDuration,
            int blinkIterations,
            List<int> wildIcons,
            IWildEnumerator wildEnumerator,
            List<List<int>> viewReels)
        {
            // Builds one sequence: the summary item first, then every per-line item in order.
            var actions = new List<AbstractIntervalAction>();

            var blinkAction = ActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
            // The summary step is skipped when no payline was won, as in a scatter or bonus win
            // made only of symbols.
            if (animationData[0].LinesBatch.Count > 0)
            {
                ProcessWinningLinesAnimations(
                    actions,
                    blinkAction,
                    renderer,
                    animationData[0],
                    animation,
                    blinkDuration,
                    blinkIterations,
                    wildIcons,
                    wildEnumerator,
                    viewReels);
            }

            // Always called; it adds nothing when the data holds only the summary item.
            ProcessSingleLineAnimations(
                actions,
                blinkAction,
                renderer,
                animationData,
                animation,
                blinkDuration,
                blinkIterations,
                wildIcons,
                wildEnumerator,
                viewReels);

            // Returns an EmptyAction when neither step added anything, so callers can still place
            // the result in a sequence.
            return actions.Count > 0 ? new SequenceAction(actions) : (AbstractIntervalAction)new EmptyAction();
        }

        /// <summary>
        /// Builds the sound track that runs in parallel with StartLineAnimations, with one step per
        /// item that waits as long as the matching animation step.
        /// </summary>
        public override AbstractIntervalAction StartLineSound(
            AnimationLinesData animationData,
            FastString animation,
            float blinkDuration,
            int blinkIterations,
            IReelSoundModel sounds,
            List<int> wildIcons,
            IWildEnumerator wildEnumerator,
            List<List<int>> viewReels)
        {
            // The start-spin sound is stopped first, so the win sounds do not overlap it.
            var actions = new List<AbstractIntervalAction> { ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()) };

            // Uses the same condition as StartLineAnimations, so the summary sound and the summary
            // animation appear together.
            if (animationData[0].LinesBatch.Count != 0)
            {
                ProcessWinningLinesSound(
                    actions,
                    animationData[0],
                    blinkDuration,
                    blinkIterations,
                    sounds,
                    wildIcons,
                    wildEnumerator,
                    viewReels);
            }

            // Per-line sounds follow in the same order as the per-line animations.
            ProcessSingleLinesSound(
                actions,
                animationData,
                animation,
                blinkDuration,
                blinkIterations,
                wildIcons,
                wildEnumerator,
                viewReels);

            return actions.Count > 0 ? new SequenceAction(actions) : (AbstractIntervalAction)new EmptyAction();
        }

        /// <summary>
        /// Shows each per-line item in turn. It plays the "repeated" animation on the item's
        /// non-wild icons, draws its lines, blinks for a computed time, then stops the icons and
        /// clears the lines.
        /// </summary>
        public override void ProcessSingleLineAnimations(
            List<AbstractIntervalAction> actions,
            AbstractIntervalAction blinkAction,
            IReelsLinesObject renderer,
            AnimationLinesData animationData,
            FastString animation,
            float blinkDuration,
            int blinkIterations,
            List<int> wildIcons,
            IWildEnumerator wildEnumerator,
            List<List<int>> viewReels)
        {
            // Index 0 is the summary item, handled by ProcessWinningLinesAnimations, so the loop
            // starts at 1.
            for (var i = 1; i < animationData.Count; i++)
            {
                var windDuration = 0f;
                // Wild icons are skipped, because the wild activator animates them.
                foreach (var icon in animationData[i].IconsBatch.Where(b => !WildIcons.Contains(b.DrawableIndex)))
                {
                    if (icon.IsAnimated)
                    {
                        // The duration is the longest action named by animation on any animated
                        // icon's face, read from icon model slot 0.
                        var iconFace = engine.IconModel.Icon(0, icon.DrawableIndex, true);
                        AbstractIntervalAction iconAnimationAction;
                        if (iconFace != null
                            && iconFace.Actions.TryGetValue(animation, out iconAnimationAction)
                            && iconAnimationAction.Duration > windDuration)
                        {
                            windDuration = iconAnimationAction.Duration;
                        }

                        // When the item lists wild reels and holds a wild icon, the wild cycle
                        // length replaces the icon length. The reel comes from the current icon
                        // and the row from the wild.
                        var wildIcon = animationData[i].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                        if (animationData[i].Wilds.Count > 0 && wildActivator != null && wildIcon != null)
                        {
                            windDuration = wildActivator.AnimationDuration(
                                new ReelActivatorParameters(
                                    icon.Reel,
                                    wildIcon.Line,
                                    wildIcon.DrawableIndex,
                                    WildActivator.CycleAnimation));
                        }

                        // The icon plays "repeated", not the animation whose length was read
                        // above.
                        actions.Add(
                            ActionPlans.Line.StartAnimationOnIcon(
                                engine,
                                icon.Reel,
                                icon.Line,
                                FastString.Make("repeated")));
                    }
                    else if (wildActivator != null)
                    {
                        //wilds could also intersect multiple win lines. So we need to also process it here.
                        windDuration = wildActivator.AnimationDuration(
                            new ReelActivatorParameters(
                                icon.Reel,
                                icon.Line,
                                icon.DrawableIndex,
                                WildActivator.CycleAnimation));
                    }
                }

                // Lines are drawn only after the icons start, and the blink then runs for
                // windDuration when one was found, or otherwise for its own length.
                actions.Add(ActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
                actions.Add(
                    windDuration > 0
                        ? new TimedAction(blinkAction, windDuration)
                        : blinkAction);

                // The icons started above are stopped and the lines cleared before the next item,
                // so items do not overlap.
                actions.AddRange(animationData[i].IconsBatch.Where(b => !WildIcons.Contains(b.DrawableIndex))
                    .Select(
                        ii => ActionPlans.Line.StopAnimationOnIcon(
                            engine,
                            ii.Reel,
                            ii.Line,
                            (FastString)"repeated")));
                actions.Add(ActionPlans.Line.ClearLines(renderer));
            }
        }

        /// <summary>
        /// Adds the sound step for the summary item: it plays the win sound, waits as long as the
        /// summary animation step lasts, then stops it.
        /// </summary>
        public override void ProcessWinningLinesSound(
            List<AbstractIntervalAction> actions,
            AnimationLinesDataItem animationDataItem,
            float blinkDuration,
            int blinkIterations,
            IReelSoundModel sounds,
            List<int> wildIcons,
            IWildEnumerator wildEnumerator,
            List<List<int>> viewReels)
        {
            var wildsDuration = 0f;

            // Reads the same first-wild cycle duration as ProcessWinningLinesAnimations, so sound
            // and picture end together.
            if (animationDataItem.Wilds.Count > 0)
            {
                var firstWildIcon = animationDataItem.IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex))
                    .FirstOrDefault();
                if (firstWildIcon != null && wildActivator != null)
                {
                    wildsDuration = wildActivator.AnimationDuration(
                        new ReelActivatorParameters(
                            firstWildIcon.Reel,
                            firstWildIcon.Line,
                            firstWildIcon.DrawableIndex,
                            WildActivator.CycleAnimation));
                }
            }

            actions.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));

            // Blink is built here only to read its Duration; with a null renderer it is never run.
            actions.Add(
                ActionPlans.Delay(
                    wildsDuration > 0
                        ? wildsDuration
                        : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration));

            actions.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
        }

        /// <summary>
        /// Adds one sound step per per-line item: the sound of the first animated non-wild icon
        /// plays for as long as the matching step in ProcessSingleLineAnimations.
        /// </summary>
        public override void ProcessSingleLinesSound(
            List<AbstractIntervalAction> actions,
            AnimationLinesData animationData,
            FastString animation,
            float blinkDuration,
            int blinkIterations,
            List<int> wildIcons,
            IWildEnumerator wildEnumerator,
            List<List<int>> viewReels)
        {
            // Starts at 1 for the same reason as the animation loop: item 0 is the summary.
            for (var i = 1; i < animationData.Count; i++)
            {
                var windDuration = 0f;
                // Stays -1 when the item has no animated non-wild icon, and that value is then
                // passed to GetIconSound.
                var drawableIndex = -1;

                foreach (var iconIndex in animationData[i].IconsBatch)
                {
                    // Non-animated icons, such as full-reel wilds from MakeExcludedLineDataItem,
                    // change neither the duration nor the sound.
                    if (iconIndex.IsAnimated)
                    {
                        var iconFace = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
                        AbstractIntervalAction iconAnimationAction;
                        if (iconFace != null
                            && iconFace.Actions.TryGetValue(animation, out iconAnimationAction)
                            && iconAnimationAction.Duration > windDuration)
                        {
                            windDuration = iconAnimationAction.Duration;
                        }

                        if (animationData[i].Wilds.Count > 0)
                        {
                            var smallIcon = -1;

                            // After this loop, smallIcon holds the drawable index of the last wild
                            // icon in the batch.
                            foreach (var icon in animationData[i].IconsBatch.Where(
                                icon => wildIcons.Any(wild => wild == icon.DrawableIndex)))
                            {
                                smallIcon = icon.DrawableIndex;
                            }

                            if (smallIcon != -1)
                            {
                                // The enumerator maps that wild to the activator id at the current
                                // icon's position, and that id is used to read the cycle duration.
                                var wildIcon = wildEnumerator.GetIconIndex(
                                    smallIcon,
                                    iconIndex.Reel,
                                    iconIndex.Line,
                                    viewReels);
                                if (wildActivator != null)
                                {
                                    windDuration = wildActivator.AnimationDuration(
                                        new ReelActivatorParameters(
                                            iconIndex.Reel,
                                            iconIndex.Line,
                                            wildIcon,
                                            WildActivator.CycleAnimation));
                                }
                            }
                        }

                        // The first animated icon that is not a wild chooses the sound and ends
                        // the scan; icons after it change neither the sound nor the duration.
                        if (drawableIndex == -1 && wildIcons.All(wildIcon => wildIcon != iconIndex.DrawableIndex))
                        {
                            drawableIndex = iconIndex.DrawableIndex;
                            break;
                        }
                    }
                }

                // Durations of 0.0001 or less fall back to the blink length, as in the animation
                // step.
                windDuration = windDuration > 0.00010f
                                   ? windDuration
                                   : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration;

                // Play, wait and stop form one step, so the next line's sound starts only after
                // this one stops.
                var s = engine.IconModel.GetIconSound(drawableIndex);
                actions.Add(ActionPlans.Sounds.Play(s));
                actions.Add(ActionPlans.Delay(windDuration));
                actions.Add(ActionPlans.Sounds.Stop(s));
            }
        }
        #endregion
    }
}
