/*
 * Builds the timed action plans for a reel game: starting a spin, stopping it normally or with
 * anticipation, and presenting regular, bonus, scatter, free-spin and auto-spin wins. Each win
 * builder gathers the win lines into an AnimationLinesData, whose first item holds the whole
 * paylines. It then scans the view reels for wild icons on reels touched by a win. Every plan runs
 * the wild start animations first, then the line blinking, then the wild stops. Cells are
 * addressed by a flat index, where reel = index % reelCount and pos = index / reelCount. The wild
 * scan can overwrite whole columns of the caller's viewReels, and later steps read those changed
 * cells.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Graphics;
using Evtero.Timing;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReelsEngine.BaseGame {
    /// <summary>
    /// Holds the collaborators shared by every builder; all public builders and IsWild are virtual,
    /// so a game can replace single steps while keeping the rest.
    /// </summary>
    public class BaseActionPlanBuilder : AbstractActionPlanBuilder {
        protected ReelEngine engine;
        protected ILineModel lineModel;
        protected IReelsLinesObject lineRenderer;
        protected FastString animationName;
        protected IReelAnimationActivator anticipatorActivator;
        protected IReelAnimationActivator wildActivator;
        protected IReelAnimationActivator featureActivator;
        /// <summary>
        /// Cached once from the engine's reel config and used to split flat icon indexes, e.g. with
        /// 5 reels index 7 is reel 2, position 1.
        /// </summary>
        protected int reelCount;
        /// <summary>
        /// One excluder is created per builder and reused by every MakeExcludedLineDataItem call.
        /// </summary>
        protected PolylineExcluder lineExcluder;
        /// <summary>
        /// Icon ids searched for in each column; their order decides which wild id a line's
        /// excluded item is built with in BuildRegularLineAnimation.
        /// </summary>
        protected List<int> WildIcons;
        protected List<int> ScatterIcons;
        /// <summary>
        /// Supplies WildSize, the number of cells one wild covers, and maps a found wild to the
        /// icon index and position passed to the wild activator.
        /// </summary>
        protected IWildEnumerator WildEnumerator;

        public BaseActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName,
            IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator) {
            this.engine = engine;
            // Read here once; the builders split indexes with this cached count, while
            // BuildStopAnticipatorAnimations reads the config again each time it runs.
            this.reelCount = engine.ReelConfig.ReelCount;
            this.lineModel = lineModel;
            this.lineRenderer = lineRenderer;
            this.animationName = animationName;
            this.anticipatorActivator = anticipatorActivator;
            this.wildActivator = wildActivator;
            this.featureActivator = featureActivator;
            this.WildIcons = wildIcons;
            this.ScatterIcons = scatterIcons;
            this.WildEnumerator = wildEnumerator;
            this.lineExcluder = new PolylineExcluder();
        }

        /// <summary>
        /// The steps run in sequence: anticipator animations left from the last spin are stopped,
        /// drawn lines are cleared, the spin sound starts looping, and then the reels start with a
        /// purely vertical speed vector.
        /// </summary>
        public virtual AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig) {
            return new SequenceAction(
                BuildStopAnticipatorAnimations(anticipatorConfig),
                ActionPlans.Line.ClearLines(lineRenderer),
                ActionPlans.Sounds.PlayLooping(sounds.GetStartSpinSound()),
                ActionPlans.Spin.SpinStart(engine, config.SpinStartDelay, new Vector2D(0, (float)(config.SpinSpeed)), config.AccelerationDuration)
            );
        }

        /// <summary>
        /// Stops the reels on the given viewReels, then fades out the looping sound that
        /// BuildStartSpinPlan started.
        /// </summary>
        public virtual AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
            return new SequenceAction(new List<AbstractIntervalAction>() {
                ActionPlans.Spin.RegularSpinStop(engine, config.SpinStopDelay, viewReels, sounds),
                ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
            }, true);
        }

        /// <summary>
        /// Same shape as the regular stop, but the reel stop also gets the anticipation config and
        /// the anticipator activator so it can animate the reels it slows.
        /// </summary>
        public virtual AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds) {
            return new SequenceAction(new List<AbstractIntervalAction>() {
                ActionPlans.Spin.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound())
            }, true);
        }


        /// <summary>
        /// The loop sits inside a FuncAction, so it runs when the plan reaches this step, not when
        /// the plan is built. A null activator makes it do nothing. AnticipationReels must have an
        /// entry for every index of AnticipationIcons. For example, if AnticipationReels[0] is
        /// {2,3,4}, Stop is called for reels 2, 3 and 4 with icon slot 0, and position -1.
        /// </summary>
        public virtual AbstractIntervalAction BuildStopAnticipatorAnimations(IAnticipationConfig config) {
            return new FuncAction(() => {
                if (anticipatorActivator != null) {
                    for (int j = 0; j < engine.ReelConfig.ReelCount; j++){
                        for (int i = 0; i < config.AnticipationIcons.Length; i++){
                            if (Array.IndexOf(config.AnticipationReels[i], j) != -1){
                                anticipatorActivator.Stop(new ReelActivatorParameters(j, i, -1, i));
                            }
                        }
                    }
                }
            }, true);
        }

        /// <summary>
        /// Builds one animation item for a single win line. Each winning cell adds its icon and a
        /// coloured segment, and that segment is cut out of the full polyline. The cut leaves a
        /// white remainder that is added last. A cell holding the given wild id on a reel the wild
        /// fills completely uses the reel-bound segment instead of the symbol-bound one. This also
        /// sets Color on the line model's bound lines, which changes shared model objects.
        /// </summary>
        protected virtual AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1) {
            AnimationLinesDataItem batch = new AnimationLinesDataItem();
            // Win lines number paylines from 1, while the line model is indexed from 0.
            int lineIdx = winLine.LineIndex - 1;

            PolylineData lineData = lineModel.GetLineData(lineIdx);
            // Every segment of this item takes the colour of the line's first vertex, and the
            // white remainder keeps the line's width.
            Evtero.Color lineColor = lineModel.GetLine(lineIdx).Line.Vertices[0].Color;
            float lineWidth = lineModel.GetLine(lineIdx).Line.Width;
            int reel;
            int pos;
            int drawIdx;
            foreach (int i in winLine.IconsIndexes) {
                reel = i % reelCount;
                pos = i / reelCount;
                drawIdx = viewReels[reel][pos];
                // With the default wildIconIndex of -1, the reel-bound branch is taken only for a
                // cell that holds -1. The wild is also required to span the full column height.
                if (IsWild(wildIconIndex, drawIdx) && WildEnumerator.WildSize == viewReels[reel].Count) {
                    batch.IconsBatch.Add(new IconIndex(reel, pos, drawIdx, false));
                    lineModel.GetReelBoundLine(reel, i).Color = lineColor;
                    // Each exclusion is applied to the already shortened lineData, so after the
                    // loop only the parts between winning cells are left.
                    lineData = lineExcluder.Exclude(lineData, lineModel.GetReelBoundLineData(reel, i));
                    batch.LinesBatch.Add(new ColoringLine(lineColor, lineModel.GetReelBoundLine(reel, i).Line));
                } else {
                    batch.IconsBatch.Add(new IconIndex(reel, pos, drawIdx, true));
                    lineModel.GetSymbolBoundLine(i).Color = lineColor;
                    lineData = lineExcluder.Exclude(lineData, lineModel.GetSymbolBoundLineData(i));
                    batch.LinesBatch.Add(new ColoringLine(lineColor, lineModel.GetSymbolBoundLine(i).Line));
                }
            }
            // The remainder is added after the coloured segments, as a new white polyline.
            batch.LinesBatch.Add(new ColoringLine(Evtero.Color.White, new Polyline(lineData, lineWidth, false)));

            return batch;
        }

        /// <summary>
        /// Hook for subclasses; the base test is plain equality with the wild id.
        /// </summary>
        protected virtual bool IsWild(int wildIconIndex, int drawIdx) {
            return drawIdx == wildIconIndex;
        }

        /// <summary>
        /// Returns true if any cell of any win line lies on the given reel, so an empty win list
        /// yields false and no wild is animated.
        /// </summary>
        private bool ContainsReel(List<Line> winLines, int reel) {
            foreach (var line in winLines) {
                foreach (var i in line.IconsIndexes) {
                    int currentReel = i % reelCount;
                    if (currentReel == reel) return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a sequence of three stages: the wild start animations in parallel, then the
        /// repeated line blinking with its sound, then the wild stops. The data holds one item with
        /// all paylines and found wilds, plus one excluded item per payline. Lines with LineIndex 0
        /// are skipped in both.
        /// </summary>
        public virtual AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
            AnimationLinesData data = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            foreach (var line in winLines) {
                if (line.LineIndex != 0) {
                    item.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }
            }
            data.Add(item);
            var result = new List<AbstractIntervalAction>();
            var showWildsActions = new List<AbstractIntervalAction>();
            // Collects the reel of every wild found, once per wild, so a reel can appear more than
            // once; at the end it is copied into every item rather than only the first.
            List<int> alreadyExcluded = new List<int>();
            // Here viewReels[reel] is one column of icon ids from top position to bottom. The scan
            // starts at the first cell holding the wild id. When one wild covers the whole column,
            // every cell is overwritten with the wild id in the caller's list. Later lookups in
            // this method, and the animations, then see a full wild column.
            for (int reel = 0; reel < viewReels.Count; reel++) {
                List<int> row = viewReels[reel];
                foreach (int wildIndex in WildIcons) {
                    int wildPosition = row.IndexOf(wildIndex);
                    // ContainsReel does not depend on the loop, so a reel with no winning cell
                    // skips its wilds entirely.
                    while (wildPosition != -1 && ContainsReel(winLines, reel)) {
                        int wildIconIndex = WildEnumerator.GetIconIndex(wildIndex, reel, wildPosition, viewReels);
                        int wildIconPosition = WildEnumerator.GetIconPosition(wildIndex, reel, wildPosition, viewReels);
                        if (WildEnumerator.WildSize == row.Count) {
                            for (int j = 0; j < row.Count; j++) {
                                row[j] = wildIndex;
                            }
                        }
                        alreadyExcluded.Add(reel);

                        var activatorParameters = new ReelActivatorParameters(reel, wildIconPosition, wildIconIndex, wildPosition);
                        // activatorParameters is declared inside the loop, so each closure
                        // captures its own instance and not the last one built.
                        result.Add(new FuncAction(() => wildActivator.Start(activatorParameters), true));
                        // Each start is paired with a delay of that wild's animation length, which
                        // ties the first parallel stage to how long the wild animations take.
                        result.Add(ActionPlans.Delay(wildActivator.AnimationDuration(activatorParameters)));

                        // Stops are only collected here; they run as the last stage, after the
                        // line animations end.
                        showWildsActions.Add(new FuncAction(() => wildActivator.Stop(activatorParameters), true));
                        item.IconsBatch.Add(new IconIndex(reel, wildIconPosition, wildIconIndex, true));

                        // The next search begins after the cells this wild covers. For example,
                        // with WildSize 1, a 3-cell column and a reported position of 1, the
                        // search resumes at 2. With WildSize 3, idx is at least 3, so the search
                        // ends.
                        int idx = wildIconPosition + WildEnumerator.WildSize;
                        wildPosition = idx < row.Count ? row.IndexOf(wildIndex, idx) : -1;
                    }
                }
            }

            // excViewItems is rebuilt for each line, so it only guards against building two items
            // for the same line. The first wild id in WildIcons order found on a cell decides the
            // item. The check reads the overwritten columns, so a whole-reel wild matches at any
            // position of its reel.
            foreach (var line in winLines) {
                List<Line> excViewItems = new List<Line>();
                if (line.LineIndex != 0) {
                    foreach (var wildIndex in WildIcons) {
                        foreach (var i in line.IconsIndexes) {
                            int reel = i % reelCount;
                            int pos = i / reelCount;
                            int drawIdx = viewReels[reel][pos];
                            if (drawIdx == wildIndex && !excViewItems.Contains(line)) {
                                item = MakeExcludedLineDataItem(line, viewReels, wildIndex);
                                data.Add(item);
                                excViewItems.Add(line);
                            }
                        }
                    }
                    // A line with no wild on any of its cells gets the default item, where every
                    // cell uses a symbol-bound segment.
                    if (!excViewItems.Contains(line)) {
                        item = MakeExcludedLineDataItem(line, viewReels);
                        data.Add(item);
                    }
                }

            }
            for (int i = 0; i < data.Count; i++){
                data[i].Wilds.AddRange(alreadyExcluded);
            }
            var lineResult = new List<AbstractIntervalAction>();
            lineResult.Add(new ParallelAction(result));
            // Only the line animations are wrapped in RepeatAction; the line sound beside them is
            // not.
            lineResult.Add(new ParallelAction(new RepeatAction(ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator)),
                ActionPlans.Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)
            ));
            lineResult.Add(new ParallelAction(showWildsActions));
            return new SequenceAction(lineResult);
        }
        /// <summary>
        /// Icon ids highlighted as bonus cells; the base list holds the single id 0 and subclasses
        /// can replace it.
        /// </summary>
        protected List<int> _bonusIcons = new List<int>() {0};
        /// <summary>
        /// Follows the regular builder's first and last stages. The wild reels are recorded only on
        /// the first item, and there is no per-line excluded item. Instead a second item marks in
        /// yellow each winning cell whose icon is a bonus icon. The line animation is not repeated.
        /// </summary>
        public virtual AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds) {
            AnimationLinesData data = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            List<int> indexes = new List<int>();
            foreach (var line in winLines) {
                if (line.LineIndex != 0) {
                    item.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }
                // Collected for every win line, including LineIndex 0 ones, so a cell shared by
                // two lines is listed and highlighted twice.
                indexes.AddRange(line.IconsIndexes);
            }
            data.Add(item);
            var result = new List<AbstractIntervalAction>();
            var showWildsActions = new List<AbstractIntervalAction>();
            for (int reel = 0; reel < viewReels.Count; reel++) {
                List<int> row = viewReels[reel];
                foreach (int wildIndex in WildIcons) {
                    int wildPosition = row.IndexOf(wildIndex);
                    while (wildPosition != -1 && ContainsReel(winLines, reel)) {
                        int wildIconIndex = WildEnumerator.GetIconIndex(wildIndex, reel, wildPosition, viewReels);
                        int wildIconPosition = WildEnumerator.GetIconPosition(wildIndex, reel, wildPosition, viewReels);
                        if (WildEnumerator.WildSize == row.Count) {
                            for (int j = 0; j < row.Count; j++) {
                                row[j] = wildIndex;
                            }
                        }
                        data[0].Wilds.Add(reel);

                        var activatorParameters = new ReelActivatorParameters(reel, wildIconPosition, wildIconIndex, wildPosition);
                        result.Add(new FuncAction(() => wildActivator.Start(activatorParameters), true));
                        result.Add(ActionPlans.Delay(wildActivator.AnimationDuration(activatorParameters)));

                        showWildsActions.Add(new FuncAction(() => wildActivator.Stop(activatorParameters), true));
                        item.IconsBatch.Add(new IconIndex(reel, wildIconPosition, wildIconIndex, true));

                        int idx = wildIconPosition + WildEnumerator.WildSize;
                        wildPosition = idx < row.Count ? row.IndexOf(wildIndex, idx) : -1;
                    }
                }
            }
            // The first item stays in data[0] with the wilds added above; this new item holds only
            // the bonus cells.
            item = new AnimationLinesDataItem();
            foreach (var index in indexes) {
                int reel = index % reelCount;
                int pos = index / reelCount;
                int drawIdx = viewReels[reel][pos];
                if (_bonusIcons.Contains(drawIdx)){
                    item.LinesBatch.Add(new ColoringLine(Evtero.Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));
                    item.IconsBatch.Add(new IconIndex(reel, pos, drawIdx, true));
                }
            }
            data.Add(item);
            var lineResult = new List<AbstractIntervalAction>();
            lineResult.Add(new ParallelAction(result));
            lineResult.Add(new ParallelAction(ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                ActionPlans.Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)
            ));
            lineResult.Add(new ParallelAction(showWildsActions));
            return new SequenceAction(lineResult);
        }

        /// <summary>
        /// Highlights in yellow every cell of the first LineIndex 0 win whose first cell holds a
        /// scatter icon. When no payline is among the wins, it stops the spin sound before the
        /// animations. It ends by stopping the anticipator animations.
        /// </summary>
        public virtual AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds) {
            AnimationLinesData data = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            foreach (var line in winLines) {
                if (line.LineIndex != 0) {
                    item.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }
            }
            // True only when no win line has a non-zero LineIndex; the variable decides below
            // whether the start-spin sound is stopped.
            var alreadyPlayedSpinSound = item.LinesBatch.Count == 0;
            data.Add(item);
            List<int> indexes = null;
            // Only the first cell of each zero-index line is checked against ScatterIcons.
            var scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes[0] % reelCount][p.IconsIndexes[0] / reelCount]));
            if (scatterLine != null && scatterLine.IconsIndexes != null)
            {
                indexes = scatterLine.IconsIndexes;
            }
            var result = new List<AbstractIntervalAction>();
            var showWildsActions = new List<AbstractIntervalAction>();
            for (int reel = 0; reel < viewReels.Count; reel++) {
                List<int> row = viewReels[reel];
                foreach (int wildIndex in WildIcons) {
                    int wildPosition = row.IndexOf(wildIndex);
                    while (wildPosition != -1 && ContainsReel(winLines, reel)) {
                        int wildIconIndex = WildEnumerator.GetIconIndex(wildIndex, reel, wildPosition, viewReels);
                        int wildIconPosition = WildEnumerator.GetIconPosition(wildIndex, reel, wildPosition, viewReels);
                        if (WildEnumerator.WildSize == row.Count) {
                            for (int j = 0; j < row.Count; j++) {
                                row[j] = wildIndex;
                            }
                        }
                        data[0].Wilds.Add(reel);

                        var activatorParameters = new ReelActivatorParameters(reel, wildIconPosition, wildIconIndex, wildPosition);
                        result.Add(new FuncAction(() => wildActivator.Start(activatorParameters), true));
                        result.Add(ActionPlans.Delay(wildActivator.AnimationDuration(activatorParameters)));

                        showWildsActions.Add(new FuncAction(() => wildActivator.Stop(activatorParameters), true));
                        item.IconsBatch.Add(new IconIndex(reel, wildIconPosition, wildIconIndex, true));

                        int idx = wildIconPosition + WildEnumerator.WildSize;
                        wildPosition = idx < row.Count ? row.IndexOf(wildIndex, idx) : -1;
                    }
                }
            }
            item = new AnimationLinesDataItem();
            // With no scatter line, an empty second item is still added, so data always has two
            // items here.
            if (indexes != null){
                foreach (var index in indexes) {
                    item.LinesBatch.Add(new ColoringLine(Evtero.Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));

                    int reel = index % reelCount;
                    int pos = index / reelCount;
                    int drawIdx = viewReels[reel][pos];
                    item.IconsBatch.Add(new IconIndex(reel, pos, drawIdx, true));
                }
            }   
            data.Add(item);
            var lineResult = new List<AbstractIntervalAction>();
            lineResult.Add(new ParallelAction(result));
            if (alreadyPlayedSpinSound) {
                lineResult.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            }
            lineResult.Add(new ParallelAction(ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                ActionPlans.Sounds.StartLineSound(engine, data, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)
            ));
            lineResult.Add(new ParallelAction(showWildsActions));
            // Runs last, after the wild stops, to end any anticipation animation still playing.
            lineResult.Add(BuildStopAnticipatorAnimations(anticipatorConfig));
            return new SequenceAction(lineResult);
        }

        /// <summary>
        /// An empty win list yields only the configured no-win delay. Otherwise only the first item
        /// is built, with paylines and wilds. The win sound plays around the line animation and is
        /// stopped after the wild stops. No line sound action is added.
        /// </summary>
        public virtual AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
            if (winLines.Count == 0) return ActionPlans.Delay(config.NoWinDelay);
            AnimationLinesData data = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            foreach (var line in winLines) {
                if (line.LineIndex != 0) {
                    item.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }
            }
            data.Add(item);
            var result = new List<AbstractIntervalAction>();
            var showWildsActions = new List<AbstractIntervalAction>();
            for (int reel = 0; reel < viewReels.Count; reel++) {
                List<int> row = viewReels[reel];
                foreach (int wildIndex in WildIcons) {
                    int wildPosition = row.IndexOf(wildIndex);
                    while (wildPosition != -1 && ContainsReel(winLines, reel)) {
                        int wildIconIndex = WildEnumerator.GetIconIndex(wildIndex, reel, wildPosition, viewReels);
                        int wildIconPosition = WildEnumerator.GetIconPosition(wildIndex, reel, wildPosition, viewReels);
                        if (WildEnumerator.WildSize == row.Count) {
                            for (int j = 0; j < row.Count; j++) {
                                row[j] = wildIndex;
                            }
                        }
                        data[0].Wilds.Add(reel);

                        var activatorParameters = new ReelActivatorParameters(reel, wildIconPosition, wildIconIndex, wildPosition);
                        result.Add(new FuncAction(() => wildActivator.Start(activatorParameters), true));
                        result.Add(ActionPlans.Delay(wildActivator.AnimationDuration(activatorParameters)));

                        showWildsActions.Add(new FuncAction(() => wildActivator.Stop(activatorParameters), true));
                        item.IconsBatch.Add(new IconIndex(reel, wildIconPosition, wildIconIndex, true));

                        int idx = wildIconPosition + WildEnumerator.WildSize;
                        wildPosition = idx < row.Count ? row.IndexOf(wildIndex, idx) : -1;
                    }
                }
            }

            var lineResult = new List<AbstractIntervalAction>();
            lineResult.Add(new ParallelAction(result));
            lineResult.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));
            lineResult.Add(ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data, animationName, config.BlinkDuration, config.BlinkIterations,
                WildIcons, WildEnumerator, viewReels, wildActivator));
            lineResult.Add(new ParallelAction(showWildsActions));
            lineResult.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
            return new SequenceAction(lineResult);
        }

        /// <summary>
        /// Matches the free-spin builder except that the blink runs a single iteration instead of
        /// config.BlinkIterations.
        /// </summary>
        public virtual AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
            if (winLines.Count == 0) return ActionPlans.Delay(config.NoWinDelay);
            AnimationLinesData data = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            foreach (var line in winLines) {
                if (line.LineIndex != 0) {
                    item.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }
            }
            data.Add(item);
            var result = new List<AbstractIntervalAction>();
            var showWildsActions = new List<AbstractIntervalAction>();
            for (int reel = 0; reel < viewReels.Count; reel++) {
                List<int> row = viewReels[reel];
                foreach (int wildIndex in WildIcons) {
                    int wildPosition = row.IndexOf(wildIndex);
                    while (wildPosition != -1 && ContainsReel(winLines, reel)) {
                        int wildIconIndex = WildEnumerator.GetIconIndex(wildIndex, reel, wildPosition, viewReels);
                        int wildIconPosition = WildEnumerator.GetIconPosition(wildIndex, reel, wildPosition, viewReels);
                        if (WildEnumerator.WildSize == row.Count) {
                            for (int j = 0; j < row.Count; j++) {
                                row[j] = wildIndex;
                            }
                        }
                        data[0].Wilds.Add(reel);

                        var activatorParameters = new ReelActivatorParameters(reel, wildIconPosition, wildIconIndex, wildPosition);
                        result.Add(new FuncAction(() => wildActivator.Start(activatorParameters), true));
                        result.Add(ActionPlans.Delay(wildActivator.AnimationDuration(activatorParameters)));

                        showWildsActions.Add(new FuncAction(() => wildActivator.Stop(activatorParameters), true));
                        item.IconsBatch.Add(new IconIndex(reel, wildIconPosition, wildIconIndex, true));

                        int idx = wildIconPosition + WildEnumerator.WildSize;
                        wildPosition = idx < row.Count ? row.IndexOf(wildIndex, idx) : -1;
                    }
                }
            }

            var lineResult = new List<AbstractIntervalAction>();
            lineResult.Add(new ParallelAction(result));
            lineResult.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));
            // The fixed 1 replaces config.BlinkIterations for this builder.
            lineResult.Add(ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data, animationName, config.BlinkDuration, 1,
                WildIcons, WildEnumerator, viewReels, wildActivator));
            lineResult.Add(new ParallelAction(showWildsActions));
            lineResult.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
            return new SequenceAction(lineResult);
        }

        /// <summary>
        /// UseAnticipation alone chooses between the anticipated and the regular stop plan;
        /// anticipationConfig is only passed through on the anticipated path.
        /// </summary>
        public virtual AbstractIntervalAction CheckAnticipationsBehavior(List<List<int>> viewReels, IAnticipationConfig anticipationConfig, ISpinConfig spinConfig, IReelSoundModel sounds) {
            if (spinConfig.UseAnticipation) {
                return this.BuildStopAnticipatedSpinPlan(viewReels, anticipationConfig, spinConfig, sounds);
            } else {
                return this.BuildStopRegularSpinPlan(viewReels, spinConfig, sounds);
            }
        }
    }
}
