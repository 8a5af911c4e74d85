/*
 * Builds the timed action plans a slot machine runs for each spin phase: starting the spin,
 * stopping it with or without anticipation, and showing regular, bonus, scatter, free-spin and
 * auto-spin wins. Win plans first turn the win lines and the visible reel grid into
 * AnimationLinesData, and collect start, delay and stop actions for each wild found on a reel that
 * some win line touches. An overridable Get…Actions method then orders these into a list whose
 * start-wild group carries StartWildsActionId. InsertSkippableActions relies on that id to hook
 * the skip component and art-engine triggers around the group.
 */
namespace BRITEVEX.Machines.Slots
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using SYDENOR.Common.Utils;

    using BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents;
    using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
    using SM.ReelsEngine;

    using Evtero;
    using Evtero.Actions;
    using Evtero.Actions.Interval;
    using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;
    using Evtero.Graphics;
    using Evtero.Graphics.Primitives;

    using global::ReelsEngine;
    using global::ReelsEngine.BaseGame;
    using static global::ReelsEngine.BaseGame.ActionPlans;
    using global::ReelsEngine.BaseGame.Config;
    using global::ReelsEngine.BaseGame.ReelNetAPI;
    using Line = global::ReelsEngine.BaseGame.ReelNetAPI.Line;
    using global::ReelsEngine.Lines;

    /// <summary>
    /// Subclasses can override a whole Build… method or only its Get…Actions ordering step. Several
    /// builders write into the viewReels lists they are given, so the caller's grid can change.
    /// </summary>
    public class BaseActionPlanBuilder : AbstractActionPlanBuilder
    {
        /// <summary>
        /// Id put on the parallel group of wild start actions in every Get…Actions list.
        /// InsertSkippableActions looks that group up by this id, so overrides must keep the id on
        /// it whenever startWilds is non-empty.
        /// </summary>
        protected const string StartWildsActionId = "startWildsAction";

        #region Fields

        protected ReelEngine engine;
        protected ILineModel lineModel;
        protected IReelsLinesObject lineRenderer;
        protected string animationName;
        protected IReelAnimationActivator anticipatorActivator;
        protected IReelAnimationActivator wildActivator;
        protected IReelAnimationActivator featureActivator;

        /// <summary>
        /// Cached once from engine.ReelConfig.ReelCount and used to split flat icon indexes: reel =
        /// index % reelCount, row = index / reelCount. With 5 reels, index 12 is reel 2, row 2.
        /// </summary>
        protected int reelCount;
        
        /// <summary>
        /// Every wild id is searched on every reel when a win plan is built, and the list is also
        /// handed to the line animation and sound builders.
        /// </summary>
        protected List<int> WildIcons;
        /// <summary>
        /// Read only to pick the scatter win: the LineIndex 0 line whose first icon shows one of
        /// these ids.
        /// </summary>
        protected List<int> ScatterIcons;
        /// <summary>
        /// Drawn ids that BuildBonusLineAnimation outlines in yellow. The list starts as the single
        /// id 0, and nothing in this class changes it.
        /// </summary>
        protected List<int> _bonusIcons = new List<int> {0};

        // for wilds with complex geometry
        protected IWildEnumerator WildEnumerator;

        /// <summary>
        /// Neither constructor sets these two flags, so they start false.
        /// customAnticipationSpinStopLogic is passed to Spin.AnticipationSpinStop, and
        /// startSpinUnLooping makes the start-spin sound play once instead of looping.
        /// </summary>
        protected bool customAnticipationSpinStopLogic;
        protected bool startSpinUnLooping;



        /// <summary>
        /// Both components are set only by the longer constructor and are null with the shorter
        /// one. Every use in this class checks for null first.
        /// </summary>
        protected readonly ArtEngineComponent artEngineComponent;

        protected readonly FinishAnimationComponent skipAnimationComponent;

        #endregion

        #region Ctor

        /// <summary>
        /// Reads engine.ReelConfig immediately to cache reelCount, so engine must not be null. The
        /// lists are stored as references, not copied.
        /// </summary>
        public BaseActionPlanBuilder(ReelEngine engine,
                                     ILineModel lineModel,
                                     IReelsLinesObject lineRenderer,
                                     string animationName,
                                     IReelAnimationActivator anticipatorActivator,
                                     IReelAnimationActivator wildActivator,
                                     IReelAnimationActivator featureActivator,
                                     List<int> wildIcons,
                                     List<int> scatterIcons,
                                     IWildEnumerator wildEnumerator)
        {
            this.engine = engine;
            this.reelCount = this.engine.ReelConfig.ReelCount;
            this.lineModel = lineModel;
            this.lineRenderer = lineRenderer;
            this.animationName = animationName;
            this.anticipatorActivator = anticipatorActivator;
            this.wildActivator = wildActivator;
            this.featureActivator = featureActivator;
            this.WildIcons = wildIcons;
            this.ScatterIcons = scatterIcons;
            this.WildEnumerator = wildEnumerator;
        }

        /// <summary>
        /// Chains to the first constructor for the shared fields, then sets the two readonly
        /// components that enable the skip hooks and art-engine triggers.
        /// </summary>
        public BaseActionPlanBuilder(ReelEngine engine,
                                     ILineModel lineModel,
                                     IReelsLinesObject lineRenderer,
                                     string animationName,
                                     IReelAnimationActivator anticipatorActivator,
                                     IReelAnimationActivator wildActivator,
                                     IReelAnimationActivator featureActivator,
                                     List<int> wildIcons,
                                     List<int> scatterIcons,
                                     IWildEnumerator wildEnumerator, 
                                     ArtEngineComponent artEngineComponent, 
                                     FinishAnimationComponent skipAnimationComponent) : this(engine, lineModel, lineRenderer,
                animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons,
                wildEnumerator)
        {
            this.artEngineComponent = artEngineComponent;

            this.skipAnimationComponent = skipAnimationComponent;

        }
       
        #endregion

        #region AbstractActionPlanBuilder implementation
        /// <summary>
        /// The skip component's queued actions are cleared when the plan is built, not when it
        /// runs. The sequence then stops anticipation animations, clears drawn win lines and starts
        /// the start-spin sound. Last, it spins the reels up to velocity (0, SpinSpeed) after
        /// SpinStartDelay, over AccelerationDuration.
        /// </summary>
        public virtual AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            if (this.skipAnimationComponent != null)
            {
                this.skipAnimationComponent.ClearActions();
            }
            return new SequenceInterval(
                BuildStopAnticipatorAnimations(anticipatorConfig),
                ActionPlans.Line.ClearLines(this.lineRenderer),
                this.startSpinUnLooping ? Sounds.Play(sounds.GetStartSpinSound()) : Sounds.PlayLooping(sounds.GetStartSpinSound()),
                Spin.SpinStart(this.engine, config.SpinStartDelay, new Vector2D(0.0f, (float)config.SpinSpeed), config.AccelerationDuration));
        }

        /// <summary>
        /// Stops the reels onto viewReels, then fades the start-spin sound begun in
        /// BuildStartSpinPlan. The fade is ordered after the stop action.
        /// </summary>
        public virtual AbstractIntervalAction BuildStopRegularSpinPlan(List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new Sequence(new List<AbstractIntervalAction>
                                       {
                                           Spin.RegularSpinStop(this.engine, config.SpinStopDelay, viewReels, sounds),
                                           Sounds.FadeStop(sounds.GetStartSpinSound())
                                       })
                .AsInterval();
        }

        /// <summary>
        /// Same order as the regular stop, but the stop step also takes the anticipation config,
        /// the anticipator activator and the customAnticipationSpinStopLogic flag.
        /// </summary>
        public virtual AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            return new Sequence(new List<AbstractIntervalAction>
                                       {
                                           Spin.AnticipationSpinStop(this.engine, viewReels, config, spinConfig, this.anticipatorActivator, sounds, customAnticipationSpinStopLogic),
                                           
                                           Sounds.FadeStop(sounds.GetStartSpinSound())
                                       })
                .AsInterval();
        }

        /// <summary>
        /// Returns a deferred action: the loops run when the action executes, not when the plan is
        /// built, so they read the activator and reel count at that moment. With no anticipator
        /// activator the action does nothing.
        /// </summary>
        public virtual AbstractIntervalAction BuildStopAnticipatorAnimations(IAnticipationConfig config)
        {
            return new FuncIntervalAction(
                () =>
                    {
                        if (this.anticipatorActivator != null)
                        {
                            // stop anticipations
                            for (var i = 0; i < this.engine.ReelConfig.ReelCount; i++)
                            {
                                // Anticipation j is stopped on reel i only when reel i is listed
                                // in AnticipationReels[j], so AnticipationReels needs at least as
                                // many arrays as AnticipationIcons has entries. With
                                // AnticipationReels[1] = {3, 4}, reels 3 and 4 get Stop(i, 1, -1,
                                // 1) and every other reel is skipped for that j.
                                for (var j = 0; j < config.AnticipationIcons.Length; j++)
                                {
                                    if (Array.IndexOf(config.AnticipationReels[j], i) != -1)
                                    {
                                        this.anticipatorActivator.Stop(
                                            new ReelActivatorParameters(i, j, -1, j));
                                    }
                                }
                            }
                        }
                    }, true);
        }

        protected virtual AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
        {
            var data = new AnimationLinesDataItem();

            // modify regular line with holes for symbols & reels they are on
            int lineIndex = winLine.LineIndex - 1;
            var modifiedLine = this.lineModel.GetLineData(lineIndex);
            Color color = Color.White;

            // whole line
            color = this.lineModel.GetLine(lineIndex).Line.Vertices[0].Color;
            var width = lineModel.GetLine(lineIndex).Line.Width;

            // modifiedLine starts as the whole line, and each Exclude works on the result of the
            // previous one, so every icon's segment is removed in turn.
            foreach (var iconIndex in winLine.IconsIndexes)
            {
                int reel = iconIndex % this.reelCount;
                int row = iconIndex / this.reelCount;

                // viewReels is indexed reel first, then row. The caller's wild scan may already
                // have overwritten a whole reel with the wild id.
                int iconDrawIdx = viewReels[reel][row];

                // A wild that fills the whole reel (WildSize equal to the reel height) cuts the
                // reel-bound segment and gets false in its IconIndex. Any other icon cuts only its
                // own symbol segment and gets true. WildEnumerator is read only when IsWild is
                // true, because && short-circuits.
                if (this.IsWild(wildIconIndex, iconDrawIdx) && this.WildEnumerator.WildSize == viewReels[reel].Count)
                {
                    // only affect lines
                    data.IconsBatch.Add(new IconIndex(reel, row, iconDrawIdx, false));

                    // split reel&symbol lines
                    this.lineModel.GetReelBoundLine(reel, iconIndex)
                        .Color = color;

                    // worm whole line
                    modifiedLine = PolylineExcluder.Exclude(modifiedLine,
                        this.lineModel.GetReelBoundLineData(reel, iconIndex));

                    // add holes
                    data.LinesBatch.Add(new ColoringLine(color,
                        this.lineModel.GetReelBoundLine(reel, iconIndex)
                            .Line));
                }
                else
                {
                    // regular case, special geometry like ugly ram or square having vertical holes
                    data.IconsBatch.Add(new IconIndex(reel, row, iconDrawIdx, true));
                    this.lineModel.GetSymbolBoundLine(iconIndex)
                        .Color = color;

                    // worm whole line..
                    modifiedLine = PolylineExcluder.Exclude(modifiedLine,
                        this.lineModel.GetSymbolBoundLineData(iconIndex));

                    // add holes
                    data.LinesBatch.Add(new ColoringLine(color, this.lineModel.GetSymbolBoundLine(iconIndex).Line));
                }
            }

            // add modified holes line
            data.LinesBatch.Add(new ColoringLine(Color.White, new Polyline(modifiedLine.Points, width, false)));

            // LinesBatch now holds one coloured segment per win icon, followed by the white
            // remainder of the line as the last entry.
            return data;
        }

        /// <summary>
        /// The base test is an exact id match. Subclasses can override it to change which icons
        /// take the reel-bound cut.
        /// </summary>
        protected virtual bool IsWild(int wildIconIndex, int drawIdx)
        {
            return drawIdx == wildIconIndex;
        }

        /// <summary>
        /// Returns true at the first icon of any win line on the given reel. An empty winLines
        /// gives false, so no wild starts.
        /// </summary>
        private bool ContainsReel(List<Line> winLines, int reel)
        {
            foreach (var winLine in winLines)
            {
                foreach (var iconIndex in winLine.IconsIndexes)
                {
                    if (iconIndex % this.reelCount == reel)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The regular win plan has three parts. The first item holds every numbered win line plus
        /// all animated wilds. Each numbered win line then gets its own cut-line item, and the wild
        /// start and stop actions are collected alongside. Lines with LineIndex 0 add no line here.
        /// </summary>
        public virtual AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            AnimationLinesData data = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();

            foreach (var line in winLines)
            {
                if (line.LineIndex != 0)
                {
                    item.LinesBatch.Add(this.lineModel.GetLine(line.LineIndex - 1));
                }
            }

            // The first item is added before the wild scan, and the scan keeps adding to it
            // through the same reference, so its IconsBatch gets every animated wild.
            data.Add(item);
            // start wild2 animation stuff:
            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();
            var wildReels = new List<int>();
            // Wild scan: for each reel and each wild id, occurrences are walked from the top. A
            // wild as tall as the reel overwrites the whole reel list, so the line cutting below
            // sees the wild on every row.
            for (var i = 0; i < viewReels.Count; i++)
            {
                var reel = viewReels[i];
                foreach (var wildIcon in this.WildIcons)
                {
                    var j = reel.IndexOf(wildIcon);

                    // ContainsReel does not change inside the loop. If no win icon lies on the
                    // reel, its wilds are never started.
                    while (j != -1 && ContainsReel(winLines, i))
                    {
                        // The enumerator, not j, supplies the draw index and the anchor row. j is
                        // kept only as the activator's last parameter.
                        int drawIndex = this.WildEnumerator.GetIconIndex(wildIcon, i, j, viewReels);
                        int drawPosition = this.WildEnumerator.GetIconPosition(wildIcon, i, j, viewReels);
                        if (this.WildEnumerator.WildSize == reel.Count)
                        {
                            for (var k = 0; k < reel.Count; k++)
                            {
                                reel[k] = wildIcon;
                            }
                        }

                        // One entry is added per wild found, so a reel with two wilds appears
                        // twice.
                        wildReels.Add(i);
                        var activatorParameters = new ReelActivatorParameters(i, drawPosition, drawIndex, j);
                        // Each wild adds two start entries (the start call and a delay of its
                        // animation length) and one stop entry. startWilds.Count is therefore
                        // twice the wild count, and is later checked only for being above zero.
                        // Each lambda captures this pass's own activatorParameters local.
                        startWilds.Add(new FuncIntervalAction(() => this.wildActivator.Start(activatorParameters), true));
                        startWilds.Add(ActionPlans.Delay(this.wildActivator.AnimationDuration(activatorParameters)));
                        stopWilds.Add(new FuncIntervalAction(() => this.wildActivator.Stop(activatorParameters), true));


                        item.IconsBatch.Add(new IconIndex(i, drawPosition, drawIndex, true));

                        // The search resumes below the wild's full height, counted from its anchor
                        // row. With a 3-row reel, WildSize 1 and wilds on rows 0 and 2, the first
                        // pass gives nextPos 1 and IndexOf finds row 2. The second gives nextPos
                        // 3, which is not below 3, so the walk ends.
                        var nextPos = drawPosition + this.WildEnumerator.WildSize;
                        j = (nextPos < reel.Count) ? reel.IndexOf(wildIcon, nextPos) : -1;
                    }
                }
            }



            // Each numbered win line gets its own cut-line item. animatedWilds is recreated per
            // line, so it only marks whether this line is done. The first wild id, in WildIcons
            // order, found on the line decides the cut.
            foreach (var winLine in winLines)
            {
                var animatedWilds = new List<Line>();
                if (winLine.LineIndex != 0)
                {
                    foreach (var currentWildId in this.WildIcons)
                    {

                        foreach (var iconIndex in winLine.IconsIndexes)
                        {
                            int reel = iconIndex % this.reelCount;
                            int row = iconIndex / this.reelCount;

                            int iconDrawIdx = viewReels[reel][row];

                            if (iconDrawIdx == currentWildId && !animatedWilds.Contains(winLine))
                            {
                                item = this.MakeExcludedLineDataItem(winLine, viewReels, currentWildId);
                                data.Add(item);
                                animatedWilds.Add(winLine);
                            }
                        }
                    }

                    // do simple line cutting (excluding)
                    if (!animatedWilds.Contains(winLine))
                    {
                        // Lines with no wild on them are cut with -1, so every icon takes the
                        // symbol-bound path.
                        item = this.MakeExcludedLineDataItem(winLine, viewReels, -1);
                        data.Add(item);
                    }
                }
            }


            // Every item, the first included, receives the full wildReels list.
            for (int i = 0; i < data.Count; i++)
            {
                data[i].Wilds.AddRange(wildReels);
            }
            // The order comes from the overridable GetRegularLineActions. The skip hooks are then
            // inserted by id, so they land around the start-wild group wherever the override
            // places it.
            var result = new EditableSequenceInterval(this.GetRegularLineActions(data, startWilds, stopWilds, viewReels, config, sounds), false);
            if (this.skipAnimationComponent != null)
            {
                InsertSkippableActions(result, startWilds.Count);
            }

            return result;
        }

        /// <summary>
        /// Order: all wild starts as one tagged group, then the line animation and line sound side
        /// by side, then all wild stops. Here the line animation is wrapped in a RepeatInterval
        /// with 0 as its count argument; the bonus and scatter plans do not wrap it.
        /// </summary>
        protected virtual List<AbstractIntervalAction> GetRegularLineActions(AnimationLinesData data, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var actions = new List<AbstractIntervalAction>();
            // hide animated wilds before start animation..
            actions.Add(new ParallelInterval(startWilds).WithId(StartWildsActionId));

            actions.Add(
                        new ParallelInterval(
                            new RepeatInterval(
                                ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data,
                                    animationName, (float)config.BlinkDuration, config.BlinkIterations, WildIcons,
                                    WildEnumerator, viewReels, wildActivator), 0),
                            ActionPlans.Sounds.StartLineSound(engine, data, animationName,
                                                                (float)config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)));

            actions.Add(new ParallelInterval(stopWilds));
            return actions;
        }

        /// <summary>
        /// Handles wilds like the regular plan, but instead of cutting each win line it adds a
        /// second item. That item outlines in yellow every win icon whose drawn id is in
        /// _bonusIcons. Wild reels go only into the first item's Wilds.
        /// </summary>
        public virtual AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            AnimationLinesData data = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();

            var activeIcons = new List<int>();
            foreach (var line in winLines)
            {
                if (line.LineIndex != 0)
                {
                    item.LinesBatch.Add(this.lineModel.GetLine(line.LineIndex - 1));
                }

                // IconsIndexes of every line, LineIndex 0 included, are collected. An icon shared
                // by two lines is listed twice and gets two outlines.
                activeIcons.AddRange(line.IconsIndexes);
            }

            data.Add(item);
            // start wild2 animation stuff:
            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();

            for (var i = 0; i < viewReels.Count; i++)
            {
                var reel = viewReels[i];
                foreach (var wildIcon in this.WildIcons)
                {
                    var j = reel.IndexOf(wildIcon);

                    while (j != -1 && ContainsReel(winLines, i))
                    {
                        int drawIndex = this.WildEnumerator.GetIconIndex(wildIcon, i, j, viewReels);
                        int drawPosition = this.WildEnumerator.GetIconPosition(wildIcon, i, j, viewReels);
                        if (this.WildEnumerator.WildSize == reel.Count)
                        {
                            for (var k = 0; k < reel.Count; k++)
                            {
                                reel[k] = wildIcon;
                            }
                        }

                        data[0].Wilds.Add(i);
                        var activatorParameters = new ReelActivatorParameters(i, drawPosition, drawIndex, j);
                        startWilds.Add(new FuncIntervalAction(() => this.wildActivator.Start(activatorParameters), true));
                        startWilds.Add(ActionPlans.Delay(this.wildActivator.AnimationDuration(activatorParameters)));
                        stopWilds.Add(new FuncIntervalAction(() => this.wildActivator.Stop(activatorParameters), true));


                        item.IconsBatch.Add(new IconIndex(i, drawPosition, drawIndex, true));

                        var nextPos = drawPosition + this.WildEnumerator.WildSize;
                        j = (nextPos < reel.Count) ? reel.IndexOf(wildIcon, nextPos) : -1;
                    }
                }
            }

            // A fresh item starts here, so the bonus outlines stay apart from the first item
            // holding the lines and wilds.
            item = new AnimationLinesDataItem();
            foreach (var index in activeIcons)
            {
                int reel = index % this.reelCount;
                int row = index / this.reelCount;

                // The grid is read after the wild scan, so an icon on a reel that a full-height
                // wild overwrote now reads as the wild id.
                int iconDrawIdx = viewReels[reel][row];
                if (this._bonusIcons.Contains(iconDrawIdx))
                {
                    item.LinesBatch.Add(new ColoringLine(Color.Yellow, this.lineModel.GetSymbolBoundLine(index).Line));
                    item.IconsBatch.Add(new IconIndex(reel, row, iconDrawIdx, true));
                }
            }

            data.Add(item);
            var result = new EditableSequenceInterval(
                GetBonusLineActions(data, startWilds, stopWilds, viewReels, config, sounds), false);
            if (this.skipAnimationComponent != null)
            {
                // true selects the bonus variant of the after-skip trigger.
                InsertSkippableActions(result, startWilds.Count, true); 
            }

            return result;
        }

        /// <summary>
        /// Same order as the regular actions, but the line animation is not wrapped in a repeat.
        /// </summary>
        protected virtual List<AbstractIntervalAction> GetBonusLineActions(AnimationLinesData data, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var actions = new List<AbstractIntervalAction>();
            // hide animated wilds before start animation..
            actions.Add(new ParallelInterval(startWilds).WithId(StartWildsActionId));

            actions.Add(
                        new ParallelInterval(
                            ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data,
                                animationName, (float)config.BlinkDuration, config.BlinkIterations, WildIcons,
                                WildEnumerator, viewReels, wildActivator),
                            ActionPlans.Sounds.StartLineSound(engine, data, animationName,
                                                                (float)config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)));

            actions.Add(new ParallelInterval(stopWilds));
            return actions;
        }

        /// <summary>
        /// Line items and wilds are handled as in the other plans. Then the icons of the first
        /// scatter win each get a yellow outline and an icon entry.
        /// </summary>
        public virtual AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            AnimationLinesData data = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();

            foreach (var line in winLines)
            {
                if (line.LineIndex != 0)
                {
                    item.LinesBatch.Add(this.lineModel.GetLine(line.LineIndex - 1));
                }
            }

            // Only numbered lines are counted, so true means every win line has LineIndex 0. The
            // action list then stops the start-spin sound explicitly.
            bool noWinLinesExceptScatter = item.LinesBatch.Count == 0;
            data.Add(item);

            List<int> activeIcons = null;
            // The scatter win is the first LineIndex 0 line whose first icon, split into reel and
            // row, shows a scatter id. Such lines need at least one icon index, because the
            // predicate reads IconsIndexes[0]. If none matches, activeIcons stays null and the
            // second item stays empty.
            Line firstWinLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes[0] % this.reelCount][p.IconsIndexes[0] / this.reelCount]));
            if (firstWinLine != null && firstWinLine.IconsIndexes != null)
            {
                activeIcons = firstWinLine.IconsIndexes;
            }
           
            // start wild animation stuff:
            var startWilds = new List<AbstractIntervalAction>();
            var stopWilds = new List<AbstractIntervalAction>();

            for (var i = 0; i < viewReels.Count; i++)
            {
                var reel = viewReels[i];
                foreach (var wildIcon in this.WildIcons)
                {
                    var j = reel.IndexOf(wildIcon);

                    while (j != -1 && ContainsReel(winLines, i))
                    {
                        int drawIndex = this.WildEnumerator.GetIconIndex(wildIcon, i, j, viewReels);
                        int drawPosition = this.WildEnumerator.GetIconPosition(wildIcon, i, j, viewReels);
                        if (this.WildEnumerator.WildSize == reel.Count)
                        {
                            for (var k = 0; k < reel.Count; k++)
                            {
                                reel[k] = wildIcon;
                            }
                        }

                        data[0].Wilds.Add(i);
                        var activatorParameters = new ReelActivatorParameters(i, drawPosition, drawIndex, j);
                        startWilds.Add(new FuncIntervalAction(() => this.wildActivator.Start(activatorParameters), true));
                        startWilds.Add(ActionPlans.Delay(this.wildActivator.AnimationDuration(activatorParameters)));
                        stopWilds.Add(new FuncIntervalAction(() => this.wildActivator.Stop(activatorParameters), true));


                        item.IconsBatch.Add(new IconIndex(i, drawPosition, drawIndex, true));

                        var nextPos = drawPosition + this.WildEnumerator.WildSize;

                        j = (nextPos < reel.Count) ? reel.IndexOf(wildIcon, nextPos) : -1;
                    }
                }
            }

            // Unlike the bonus plan, every icon of the scatter line is outlined, with no check of
            // its drawn id.
            item = new AnimationLinesDataItem();
            if (activeIcons != null)
            {
                foreach (var v in activeIcons)
                {
                    item.LinesBatch.Add(new ColoringLine(Color.Yellow, this.lineModel.GetSymbolBoundLine(v).Line));
                    int reel = v % this.reelCount;
                    int row = v / this.reelCount;

                    int iconDrawIdx = viewReels[reel][row];
                    item.IconsBatch.Add(new IconIndex(reel, row, iconDrawIdx, true));
                }
            }
            data.Add(item);
            var result = new EditableSequenceInterval(
                GetScatterLineActions(data, startWilds, stopWilds, viewReels, config, anticipatorConfig, sounds, noWinLinesExceptScatter), false);
            if (this.skipAnimationComponent != null)
            {
                InsertSkippableActions(result, startWilds.Count);
            }

            return result;
        }

        /// <summary>
        /// The start-sound stop is added only when no numbered line won. The list ends with
        /// BuildStopAnticipatorAnimations, placed after the wild stops.
        /// </summary>
        protected virtual List<AbstractIntervalAction> GetScatterLineActions(AnimationLinesData data, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds, bool noWinLinesExceptScatter)
        {
            var actions = new List<AbstractIntervalAction>();
            // hide animated wilds before start animation..
            actions.Add(new ParallelInterval(startWilds).WithId(StartWildsActionId));
            if (noWinLinesExceptScatter)
            {
                actions.Add(Sounds.Stop(sounds.GetStartSpinSound()));
            }

            actions.Add(
                        new ParallelInterval(
                            ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data,
                                animationName, (float)config.BlinkDuration, config.BlinkIterations, WildIcons,
                                WildEnumerator, viewReels, wildActivator),
                            ActionPlans.Sounds.StartLineSound(engine, data, animationName,
                                                                (float)config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator)));

            actions.Add(new ParallelInterval(stopWilds));
            actions.Add(this.BuildStopAnticipatorAnimations(anticipatorConfig));
            return actions;
        }

        /// <summary>
        /// Shared data step for free spins and auto spins. It builds a single item holding the
        /// numbered win lines and every animated wild, with no per-line cut items.
        /// </summary>
        protected virtual void MakeBaseSpinLineAnimationData(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds, out AnimationLinesData data, out List<AbstractIntervalAction> startWilds, out List<AbstractIntervalAction> stopWilds)
        {
            data = new AnimationLinesData();
            startWilds = new List<AbstractIntervalAction>();
            stopWilds = new List<AbstractIntervalAction>();
            var item = new AnimationLinesDataItem();

            foreach (var line in winLines)
            {
                if (line.LineIndex != 0)
                {
                    item.LinesBatch.Add(this.lineModel.GetLine(line.LineIndex - 1));
                }
            }

            data.Add(item);

            for (var i = 0; i < viewReels.Count; i++)
            {
                var reel = viewReels[i];
                foreach (var wildIcon in this.WildIcons)
                {
                    var j = reel.IndexOf(wildIcon);

                    while (j != -1 && this.ContainsReel(winLines, i))
                    {
                        int drawIndex = this.WildEnumerator.GetIconIndex(wildIcon, i, j, viewReels);
                        int drawPosition = this.WildEnumerator.GetIconPosition(wildIcon, i, j, viewReels);

                        if (this.WildEnumerator.WildSize == reel.Count)
                        {
                            for (var k = 0; k < reel.Count; k++)
                            {
                                reel[k] = wildIcon;
                            }
                        }

                        // Same wild walk as the plans above; wild reels go only into data[0].
                        data[0].Wilds.Add(i);
                        var activatorParameters = new ReelActivatorParameters(i, drawPosition, drawIndex, j);
                        startWilds.Add(new FuncIntervalAction(() => this.wildActivator.Start(activatorParameters), true));
                        startWilds.Add(ActionPlans.Delay(this.wildActivator.AnimationDuration(activatorParameters)));
                        stopWilds.Add(new FuncIntervalAction(() => this.wildActivator.Stop(activatorParameters), true));

                        item.IconsBatch.Add(new IconIndex(i, drawPosition, drawIndex, true));

                        var nextPos = drawPosition + this.WildEnumerator.WildSize;

                        j = (nextPos < reel.Count) ? reel.IndexOf(wildIcon, nextPos) : -1;
                    }
                }
            }
        }


        /// <summary>
        /// With no win lines the plan is just NoWinDelay. The skip hook is still applied, and its
        /// count of 0 puts the no-skip trigger at the start.
        /// </summary>
        public virtual AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            if (winLines.Count == 0)
            {
                var actions = new EditableSequenceInterval(new List<AbstractIntervalAction> { ActionPlans.Delay(config.NoWinDelay) }, false);
                if (this.skipAnimationComponent != null)
                {
                    this.InsertSkippableActions(actions);
                }
                return actions;
            }

            AnimationLinesData data;
            List<AbstractIntervalAction> startWilds;
            List<AbstractIntervalAction> stopWilds;

            // Shares the data step with auto spins; only the action ordering differs.
            this.MakeBaseSpinLineAnimationData(winLines, viewReels, config, sounds, out data, out startWilds, out stopWilds);

            var result = new EditableSequenceInterval(this.GetFreeSpinsLineActions(data, startWilds, stopWilds,
                viewReels, config, sounds), false);
            if (this.skipAnimationComponent != null)
            {
                InsertSkippableActions(result, startWilds.Count);
            }

            return result;
        }

        /// <summary>
        /// Order: wild starts, win sound, line animation with the configured blink count, wild
        /// stops, win sound stop. No line sound action is added, unlike the base-game plans.
        /// </summary>
        protected virtual List<AbstractIntervalAction> GetFreeSpinsLineActions(AnimationLinesData data, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new List<AbstractIntervalAction>
                                              {
                                                  // hide animated wilds before start animation..
                                                  new ParallelInterval(startWilds).WithId(StartWildsActionId),
                                            
                    
                                                  Sounds.Play(sounds.GetWinSound()),
                                                  ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data,
                                                                                 animationName, (float)config.BlinkDuration,
                                                                                 config.BlinkIterations, WildIcons,
                                                                                 WildEnumerator, viewReels, wildActivator),
                                                  new ParallelInterval(stopWilds),
                                                  Sounds.Stop(sounds.GetWinSound()),
                                              };
        }








        /// <summary>
        /// Same shape as the free-spin plan; only GetAutoSpinsLineActions differs.
        /// </summary>
        public virtual AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            if (winLines.Count == 0)
            {
                var result = new EditableSequenceInterval(new List<AbstractIntervalAction> {ActionPlans.Delay(config.NoWinDelay)},
                                           false);
                if (this.skipAnimationComponent != null)
                {
                    InsertSkippableActions(result);
                }
                return result;
            }

            AnimationLinesData data;
            List<AbstractIntervalAction> startWilds;
            List<AbstractIntervalAction> stopWilds;
            this.MakeBaseSpinLineAnimationData(winLines, viewReels, config, sounds, out data, out startWilds, out stopWilds);

            var result2 = new EditableSequenceInterval(
                this.GetAutoSpinsLineActions(data, startWilds, stopWilds, viewReels, config, sounds), false);
            if (this.skipAnimationComponent != null)
            {
                InsertSkippableActions(result2, startWilds.Count);
            }

            return result2;
        }

        /// <summary>
        /// Identical to the free-spin list, except the line animation gets a blink count of 1
        /// instead of config.BlinkIterations.
        /// </summary>
        protected virtual List<AbstractIntervalAction> GetAutoSpinsLineActions(AnimationLinesData data, List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new List<AbstractIntervalAction>
                                              {
                                                  // hide animated wilds before start animation..
                                                  new ParallelInterval(startWilds).WithId(StartWildsActionId),
                                            
                    
                                                  Sounds.Play(sounds.GetWinSound()),
                                                  ActionPlans.Line.StartLineAnimations(engine, lineRenderer, data,
                                                                                 animationName, (float)config.BlinkDuration,
                                                                                 1, WildIcons,
                                                                                 WildEnumerator, viewReels, wildActivator),
                                                  new ParallelInterval(stopWilds),
                                                  Sounds.Stop(sounds.GetWinSound())
                                              };
        }

        /// <summary>
        /// Chooses the stop plan from spinConfig.UseAnticipation. When it is false, the regular
        /// stop is used and anticipationConfig is not passed on.
        /// </summary>
        public virtual AbstractIntervalAction CheckAnticipationsBehavior(List<List<int>> viewReels, IAnticipationConfig anticipationConfig, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            if (spinConfig.UseAnticipation)
            {
                return this.BuildStopAnticipatedSpinPlan(viewReels, anticipationConfig, spinConfig, sounds);
            }

            return this.BuildStopRegularSpinPlan(viewReels, spinConfig, sounds);
        }

        /// <summary>
        /// Free spins reuse the base stop choice unchanged, returned as the wider AbstractAction
        /// type.
        /// </summary>
        public virtual AbstractAction StopFreeSpinBehavior(List<List<int>> viewReels, IAnticipationConfig anticipationConfig, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            return this.CheckAnticipationsBehavior(viewReels, anticipationConfig, spinConfig, sounds);
        }

        #endregion

        /// <summary>
        /// With start-wild actions present, the tagged group is wrapped in WrappedSkipableAction
        /// and registered with the skip component. The before-trigger then goes in front of the
        /// group, and the regular or bonus after-trigger right behind it. With none, the no-skip
        /// trigger goes to index 0. Callers invoke this only when skipAnimationComponent is set.
        /// </summary>
        protected virtual void InsertSkippableActions(EditableSequenceInterval actions, int actionsCount = 0, bool isBonusAnimation = false)
        {
            if (actionsCount > 0)
            {
                var startWildsAction = actions.GetActionById(StartWildsActionId);
                this.skipAnimationComponent.AddActionToSkip(new WrappedSkipableAction(startWildsAction).WithId(StartWildsActionId));
                actions.InsertActionBefore(StartWildsActionId, BuildTriggerAnimationBeforeSkippableAction());
                actions.InsertActionAfter(StartWildsActionId, isBonusAnimation ? this.BuildTriggerBonusAnimationAfterSkippableAction() : this.BuildTriggerRegularAnimationAfterSkippableAction());
            }
            else
            {
                actions.InsertActionToIndex(this.BuildTriggerAnimationNoSkippableActions(), 0);
            }
        }

        /// <summary>
        /// Each trigger builder returns a zero-length EmptyIntervalAction when there is no art
        /// engine component, so the plan keeps the same shape either way. Otherwise the art engine
        /// builds the animation keyed by the given name.
        /// </summary>
        protected AbstractIntervalAction BuildTriggerEnableBPAction()
        {
            if (this.artEngineComponent == null)
            {
                return new EmptyIntervalAction(0);
            }

            return this.artEngineComponent.BuildAnimation("BuildTriggerEnableBPAction");
        }

        /// <summary>
        /// Inserted just before the skippable start-wild group.
        /// </summary>
        private AbstractIntervalAction BuildTriggerAnimationBeforeSkippableAction()
        {
            if (this.artEngineComponent == null)
            {
                return new EmptyIntervalAction(0);
            }

            return this.artEngineComponent.BuildAnimation("BuildTriggerAnimationBeforeSkippableAction");
        }

        /// <summary>
        /// Inserted right after the start-wild group in non-bonus plans.
        /// </summary>
        private AbstractIntervalAction BuildTriggerRegularAnimationAfterSkippableAction()
        {
            if (this.artEngineComponent == null)
            {
                return new EmptyIntervalAction(0);
            }

            return this.artEngineComponent.BuildAnimation("BuildTriggerRegularAnimationAfterSkippableAction");
        }

        /// <summary>
        /// After-trigger used when InsertSkippableActions gets isBonusAnimation true.
        /// </summary>
        private AbstractIntervalAction BuildTriggerBonusAnimationAfterSkippableAction()
        {
            if (this.artEngineComponent == null)
            {
                return new EmptyIntervalAction(0);
            }

            return this.artEngineComponent.BuildAnimation("BuildTriggerBonusAnimationAfterSkippableAction");
        }

        /// <summary>
        /// Put at the head of plans that have no wild start actions, including the no-win free and
        /// auto spin plans.
        /// </summary>
        private AbstractIntervalAction BuildTriggerAnimationNoSkippableActions()
        {
            if (this.artEngineComponent == null)
            {
                return new EmptyIntervalAction(0);
            }

            return this.artEngineComponent.BuildAnimation("BuildTriggerAnimationNoSkippableActions");
        }

        /// <summary>
        /// Hands this instance and the whole dictionary to JsonUtils.SetFieldsFor. The flag fields
        /// are read when a plan is built, so any change to them only affects plans built
        /// afterwards.
        /// </summary>
        public virtual void InitData(Dictionary<string, object> data)
        {
            JsonUtils.SetFieldsFor(this, data);
        }
    }
}
