/*
 * Builds the action plans that present a slot spin's wins: regular payline wins, scatter wins with
 * an optional scatter minigame, and the start of a new spin. Both win builders turn flat icon
 * indexes into reel/row pairs over the current view grid. They collect lines and icons into
 * AnimationLinesData batches and start wild activator animations on reels that take part in a win.
 * StartLineSound then turns the first batch into the overall win sound and each later batch into
 * one symbol sound, timed to the longest icon or wild animation. Wild animations left running by a
 * win are stopped by BuildStopWildAnimations, which BuildStartSpinPlan runs alongside the base
 * start-spin plan.
 */
namespace BRITEVEX.Machines.Slots.Games.Game309
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Evtero;
    using Evtero.Actions;
    using ReelsEngine;
    using ReelsEngine.BaseGame;
    using ReelsEngine.BaseGame.Config;
    using ReelsEngine.BaseGame.ReelNetAPI;
    using ReelsEngine.Lines;
    using ReelsEngine.ReelsSceneObjects;
    using BRITEVEX.Machines.Slots.Components;

    /// <summary>
    /// Extends the expanding-wild builder with scatter, free-spin and minigame handling, and with
    /// sound timing that follows wild cycle animations.
    /// </summary>
    internal class LilGenieActionPlanBuilder
        : OldExpandingWildActionPlanBuilder
    {
        /// <summary>
        /// The same list passed to the base constructor; IsWild checks drawable indexes against it.
        /// </summary>
        private readonly List<int>                         _wildIcons;
        /// <summary>
        /// Supplies the free-spin win action that opens the scatter and free-spin plans.
        /// </summary>
        private readonly FreeSpinMinigameComponent         _freeSpinMinigameComponent;
        /// <summary>
        /// Decides whether a scatter minigame follows the scatter animations, and starts it.
        /// </summary>
        private readonly ScatterMinigameComponent          _minigameComponent;

        public LilGenieActionPlanBuilder(ReelEngine          engine,
                                         ILineModel          lineModel,
                                         IReelsLinesObject   lineRenderer,
                                         FastString          animationName,
                                         IReelAnimationActivator anticipatorActivator,
                                         IReelAnimationActivator wildActivator,
                                         IReelAnimationActivator featureActivator,
                                         List<int>           wildIcons,
                                         List<int>           scatterIcons,
                                         IWildEnumerator     wildEnumerator,
                                         ScatterMinigameComponent minigameComponent,
                                         FreeSpinMinigameComponent  freeSpinMinigameComponent)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator,wildActivator,featureActivator,wildIcons, scatterIcons, wildEnumerator)
        {
            _wildIcons  = wildIcons;
            _minigameComponent = minigameComponent;
            _freeSpinMinigameComponent = freeSpinMinigameComponent;
        }


        /// <summary>
        /// Builds the scatter win plan as a sequence: the free-spin win action, then all wild intro
        /// animations in parallel, then an optional pause of the start-spin sound, then wild
        /// cycling, line animations and sounds side by side, and finally the anticipators are
        /// stopped.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(
                                                            List<Line>           winLines
                                                          , List<List<int>>      viewReels
                                                          , ISpinConfig          config
                                                          , IAnticipationConfig  anticipatorConfig
                                                          , IReelSoundModel      sounds
                                                          )
        {
            var allLinesData = new AnimationLinesData();
            var scatterLinesData = new AnimationLinesDataItem();
            foreach (Line line in winLines.Where(p => p.LineIndex != 0))
            {
                scatterLinesData.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }
            // True when the win has no payline at all, for example a pure scatter win;
            // StartLineSound then takes its FadeStop branch for the empty first batch.
            bool isScatterFirst = scatterLinesData.LinesBatch.Count == 0;
            allLinesData.Add(scatterLinesData);
            // A fresh item becomes the second batch, holding scatter and free-spin symbol
            // positions, each outlined with a yellow symbol-bound line.
            scatterLinesData = new AnimationLinesDataItem();
            // Takes the first LineIndex 0 win whose first position shows a scatter icon; a flat
            // index maps to reel = index % reelCount and row = index / reelCount, so with 5 reels
            // index 12 is reel 2, row 2.
            Line scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0
                                                            && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
            if (scatterLine != null && scatterLine.IconsIndexes != null)
            {
                foreach (int iconIndex in scatterLine.IconsIndexes)
                {
                    scatterLinesData.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(iconIndex).Line));
                    int reelIndex = iconIndex % reelCount;
                    int lineIndex = iconIndex / reelCount;
                    int drawableIndex = viewReels[reelIndex][lineIndex];
                    scatterLinesData.IconsBatch.Add(new IconIndex(reelIndex, lineIndex, drawableIndex, true));
                }
            }
            // Same lookup, but for a LineIndex 0 win whose first position shows drawable index 0;
            // BuildFreeSpinsLineAnimation uses the same test, and these icons go into the same
            // second batch.
            Line freespinLine = winLines.FirstOrDefault(p => p.LineIndex == 0
                                                             && 0 == viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]);
            if (freespinLine != null && freespinLine.IconsIndexes != null)
            {
                foreach (int iconIndex in freespinLine.IconsIndexes)
                {
                    scatterLinesData.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(iconIndex).Line));
                    int reelIndex = iconIndex % reelCount;
                    int lineIndex = iconIndex / reelCount;
                    int drawableIndex = viewReels[reelIndex][lineIndex];
                    scatterLinesData.IconsBatch.Add(new IconIndex(reelIndex, lineIndex, drawableIndex, true));
                }
            }
            allLinesData.Add(scatterLinesData);
            var parallelActions = new List<AbstractIntervalAction>();
            var wildActions = new List<AbstractIntervalAction>();
            // For each reel, every occurrence of each wild icon is walked while the reel appears
            // in a win line; ContainsReel depends only on the reel, so all occurrences on a reel
            // are processed or none are.
            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                List<int> reelContents = viewReels[reel];
                foreach (int wildIcon in this.WildIcons)
                {
                    int index = reelContents.IndexOf(wildIcon);
                    while (index != -1 && ContainsReel(winLines, reel))
                    {
                        int wildPosition = this.WildEnumerator.GetIconIndex(wildIcon, reel, index, viewReels);
                        int wildIconIndex = this.WildEnumerator.GetIconPosition(wildIcon, reel, index, viewReels);
                        // When one wild is as tall as the reel, the whole column of viewReels is
                        // overwritten with the wild icon; this changes the caller's grid, so later
                        // lookups, including the line animations, see that reel as fully wild.
                        if (this.WildEnumerator.WildSize == reelContents.Count)
                        {
                            for (int i = 0; i < reelContents.Count; i++)
                            {
                                reelContents[i] = wildIcon;
                            }
                        }
                        // Each intro animation is paired with a delay of its own duration, so the
                        // ParallelAction lasts as long as the longest wild intro.
                        var activatorParameters = new ReelActivatorParameters(reel, wildIconIndex, wildPosition, index);
                        parallelActions.Add(new FuncAction(() => this.wildActivator.Start(activatorParameters)));
                        parallelActions.Add(ActionPlans.Delay(this.wildActivator.AnimationDuration(activatorParameters)));

                        // A second parameter set asks for the cycle animation; these starts are
                        // queued apart so the wild keeps looping while the lines blink.
                        var activatorParametersCycle = new ReelActivatorParameters(reel, wildIconIndex, wildPosition, WildActivator.CycleAnimation);
                        wildActions.Add(new FuncAction(() => this.wildActivator.Start(activatorParametersCycle)));
                        // Continues the search past the cells this wild covers: with WildSize 3 at
                        // row 0 the next search starts at row 3, and when that row is beyond the
                        // reel the loop ends.
                        int nextWildIndex = wildIconIndex + this.WildEnumerator.WildSize;
                        index = nextWildIndex < reelContents.Count ? reelContents.IndexOf(wildIcon, nextWildIndex) : -1;
                    }
                }
            }
            // The first two steps show the free-spin win and then play every wild intro together
            // before any line animation starts.
            var playFreeSpinActionsList = new List<AbstractIntervalAction>();
            playFreeSpinActionsList.Add(_freeSpinMinigameComponent.GetFreeSpinWinAction());
            playFreeSpinActionsList.Add(new ParallelAction(parallelActions));
            if (isScatterFirst)
                playFreeSpinActionsList.Add(ActionPlans.Sounds.Pause(sounds.GetStartSpinSound()));
            // When the scatter minigame applies, the line animations are followed by stopping
            // anticipators and wilds and then a FuncAction that starts the minigame; otherwise
            // only the line animations run.
            var scatterMinigameActions = _minigameComponent.IsScatterMiniGame
                                             ? new SequenceAction(new[] {
                                                                            StartLineAnimations(lineRenderer, allLinesData, animationName,
                                                                                                config.BlinkDuration,
                                                                                                config.BlinkIterations,
                                                                                                this.WildIcons, this.WildEnumerator,
                                                                                                viewReels)
                                                                            ,BuildStopAnticipatorAnimations(anticipatorConfig)
                                                                            ,BuildStopWildAnimations()
                                                                            ,new FuncAction(() => _minigameComponent.StartScatterMiniGameActions(),true)
                                                                        })
                                             : StartLineAnimations(lineRenderer, allLinesData, animationName,
                                                                   config.BlinkDuration,
                                                                   config.BlinkIterations,
                                                                   this.WildIcons, this.WildEnumerator, viewReels);

            // Three branches run together: wild cycling for one blink period followed by a wild
            // stop, the line animations with the optional minigame, and the win sounds.
            playFreeSpinActionsList.Add
                (new ParallelAction(
                    new[]
                        {
                            new SequenceAction(new [] { new ParallelAction(wildActions)
                                                                      , new EmptyAction().WithDuration(ActionPlans.Line.Blink(lineRenderer, config.BlinkDuration, config.BlinkIterations).Duration)
                                                                      , BuildStopWildAnimations()
                            })
                            , scatterMinigameActions
                            , StartLineSound(allLinesData, animationName, config.BlinkDuration, config.BlinkIterations, sounds,
                                                            this.WildIcons, this.WildEnumerator, viewReels)
                        }));
            // Anticipators are stopped again as the last step, after every parallel branch has
            // finished.
            playFreeSpinActionsList.Add(BuildStopAnticipatorAnimations(anticipatorConfig));

            return new SequenceAction(playFreeSpinActionsList);
        }

        /// <summary>
        /// When no LineIndex 0 win starts on drawable index 0, the free-spin win action is placed
        /// before the four-argument overload's plan; otherwise the whole job goes to
        /// BuildScatterLineAnimation, which already begins with that action.
        /// </summary>
        public AbstractIntervalAction BuildFreeSpinsLineAnimation(
                                                    List<Line> winLines
                                                  , List<List<int>> viewReels
                                                  , ISpinConfig config
                                                  , IAnticipationConfig  anticipatorConfig
                                                  , IReelSoundModel sounds)
        {
            var freespinLine = winLines.FirstOrDefault(p => p.LineIndex == 0
                                                          && 0 == viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]);
            if (freespinLine == null || freespinLine.IconsIndexes == null)
                return
                    new SequenceAction(new[]
                                       {
                                           _freeSpinMinigameComponent.GetFreeSpinWinAction()
                                           ,BuildFreeSpinsLineAnimation(winLines,viewReels,config,sounds)
                                       });
            else
                return BuildScatterLineAnimation(winLines, viewReels, config,  anticipatorConfig, sounds);
        }
        /// <summary>
        /// Stopping wilds in parallel with the base start-spin plan ends any wild cycle animation
        /// left from the previous win as the reels start.
        /// </summary>
        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            return new ParallelAction(new AbstractIntervalAction[]
            {
                BuildStopWildAnimations()
                ,base.BuildStartSpinPlan(config, sounds, anticipatorConfig)
            });
        }
        
        /// <summary>
        /// Wraps in a FuncAction a call to Stop for every wild icon on every reel from 0 to
        /// ReelCount - 1, with -1 for the row and index slots; it does nothing when no wild
        /// activator is set.
        /// </summary>
        public AbstractIntervalAction BuildStopWildAnimations()
        {
            return new FuncAction(() =>
                {
                    if (this.wildActivator == null)
                        return;
                    foreach (int wildIcon in WildIcons)
                    {
                        for (int reel = 0; reel < this.engine.ReelConfig.ReelCount; reel++)
                        {
                            this.wildActivator.Stop(new ReelActivatorParameters(reel, -1, wildIcon, -1));
                        }
                    }
                },true);
        }
        /// <summary>
        /// True when any win line has a position on the given reel; with 5 reels, a line with
        /// indexes {0, 6, 12} covers reels 0, 1 and 2.
        /// </summary>
        private bool ContainsReel(IEnumerable<Line> winLines, int reel)
        {
            return winLines.Any(line => line.IconsIndexes.Select(idx => idx % reelCount).Any(reelIndex=>reelIndex==reel));
        }

        /// <summary>
        /// The position argument is ignored, so a symbol counts as wild by its drawable index
        /// alone.
        /// </summary>
        protected override bool IsWild(int wildIconIndex, int drawIdx)
        {
            return this._wildIcons.Contains(drawIdx);
        }
        /// <summary>
        /// Builds the regular win plan in three stages: all wild intros in parallel, then repeating
        /// line animations together with sounds, then the wild stops.
        /// </summary>
        public override AbstractIntervalAction BuildRegularLineAnimation(
                                                         List<Line> winLines
                                                       , List<List<int>> viewReels
                                                       , ISpinConfig config
                                                       , IReelSoundModel sounds
                                                       )
        {
            // The first batch gathers every payline so they animate together; StartLineSound uses
            // it for the overall win sound.
            var linesData = new AnimationLinesData();
            var lineData = new AnimationLinesDataItem();
            foreach (Line line in winLines)
            {
                if (line.LineIndex != 0)
                {
                    lineData.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }
            }
            linesData.Add(lineData);
            var parallelActions = new List<AbstractIntervalAction>();
            var wildActions = new List<AbstractIntervalAction>();
            var wildReels = new List<int>();
            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                List<int> reelContents = viewReels[reel];
                foreach (int wildIcon in this.WildIcons)
                {
                    int index = reelContents.IndexOf(wildIcon);
                    while (index != -1 && ContainsReel(winLines, reel))
                    {
                        int wildPosition = this.WildEnumerator.GetIconIndex(wildIcon, reel, index, viewReels);
                        int wildIconIndex = this.WildEnumerator.GetIconPosition(wildIcon, reel, index, viewReels);
                        if (this.WildEnumerator.WildSize == reelContents.Count)
                        {
                            for (int i = 0; i < reelContents.Count; i++)
                            {
                                reelContents[i] = wildIcon;
                            }
                        }
                        // A reel is added once for each wild occurrence, so a reel with two wilds
                        // appears twice in wildReels.
                        wildReels.Add(reel);
                        ReelActivatorParameters activatorParameters = new ReelActivatorParameters(reel, wildIconIndex, wildPosition, index);
                        parallelActions.Add(new FuncAction(() => this.wildActivator.Start(activatorParameters)));
                        parallelActions.Add(ActionPlans.Delay(this.wildActivator.AnimationDuration(activatorParameters)));
                        // Unlike the scatter plan, each wild handled here gets a Stop action, run
                        // after the line animation stage.
                        wildActions.Add(new FuncAction(() => this.wildActivator.Stop(activatorParameters)));
                        // The wild goes into the first batch with the enumerator's index as its
                        // drawable index; StartLineSound looks in this batch for icons whose
                        // DrawableIndex is a wild.
                        lineData.IconsBatch.Add(new IconIndex(reel, wildIconIndex, wildPosition, true));
                        int nextWildIndex = wildIconIndex + this.WildEnumerator.WildSize;
                        index = nextWildIndex < reelContents.Count ? reelContents.IndexOf(wildIcon, nextWildIndex) : -1;
                    }
                }
            }
            // Adds one more batch for each payline: it is built with a wild icon when the line
            // crosses a cell showing that wild, and with -1 otherwise. dataItems keeps this to one
            // batch per line even when several cells or wild icons match.
            foreach (Line line in winLines)
            {
                var dataItems = new List<Line>();
                if (line.LineIndex != 0)
                {
                    foreach (int wildIcon in WildIcons)
                    {
                        foreach (int iconIndex in line.IconsIndexes)
                        {
                            int reelIndex = iconIndex % reelCount;
                            int lineIndex = iconIndex / reelCount;
                            if (viewReels[reelIndex][lineIndex] == wildIcon && !dataItems.Contains(line))
                            {
                                lineData = MakeExcludedLineDataItem(line, viewReels, wildIcon);
                                linesData.Add(lineData);
                                dataItems.Add(line);
                            }
                        }
                    }
                    if (!dataItems.Contains(line))
                    {
                        lineData = MakeExcludedLineDataItem(line, viewReels, -1);
                        linesData.Add(lineData);
                    }
                }
            }
            // Every batch, the first included, gets the wild reel list; StartLineSound switches to
            // wild cycle timing when Wilds is not empty.
            for (int i = 0; i < linesData.Count; i++)
            {
                linesData[i].Wilds.AddRange(wildReels);
            }
            // The repeat wraps only the line animations, and the wild stops run only after that
            // stage and the sound sequence have finished.
            return new SequenceAction(new List<AbstractIntervalAction>
                                          {
                                                new ParallelAction(parallelActions)
                                                          , new ParallelAction(new AbstractIntervalAction[]
                                                              {
                                                                  new RepeatAction(ActionPlans.Line.StartLineAnimations(
                                                                                   this.engine,this.lineRenderer, linesData, this.animationName, config.BlinkDuration, config.BlinkIterations, this.WildIcons, this.WildEnumerator, viewReels, this.wildActivator))
                                                                  ,this.StartLineSound(linesData, this.animationName, config.BlinkDuration, config.BlinkIterations, sounds, this.WildIcons, this.WildEnumerator, viewReels)
                                                              })
                                                , new ParallelAction(wildActions)
                                          });
        }
        


        /// <summary>
        /// Builds the win sound sequence: the first batch gives the overall win sound, or a
        /// fade-out of the start-spin sound when it has no lines, and each later batch plays one
        /// symbol's sound for that batch's animation time.
        /// </summary>
        public override AbstractIntervalAction StartLineSound(
                                          AnimationLinesData animationData
                                        , FastString animation
                                        , float blinkDuration
                                        , int blinkIterations
                                        , IReelSoundModel sounds
                                        , List<int> wildIcons
                                        , IWildEnumerator wildEnumerator
                                        , List<List<int>> viewReels
                                        )
        {
            var actions = new List<AbstractIntervalAction>();
            // With paylines in the first batch, the start-spin sound is paused, and the win sound
            // plays for either the wild cycle duration or one blink period before it is stopped.
            if (animationData[0].LinesBatch.Count != 0)
            {
                actions.Add(ActionPlans.Sounds.Pause(sounds.GetStartSpinSound()));
                float anticipatorWildDuration = 0;
                if (this.wildActivator != null && animationData[0].Wilds.Count > 0)
                {
                    // The first icon in the batch whose drawable index is a wild sets the
                    // duration; if there is none, the duration stays 0 and the blink period is
                    // used.
                    IconIndex wild = animationData[0].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                    if (wild != null)
                    {
                        anticipatorWildDuration =
                            this.wildActivator.AnimationDuration(
                                new ReelActivatorParameters(wild.Reel, wild.Line, wild.DrawableIndex,WildActivator.CycleAnimation));
                    }
                }
                actions.Add(ActionPlans.Sounds.Play(sounds.GetWinSound()));
                actions.Add(ActionPlans.Delay(anticipatorWildDuration > 0 ? anticipatorWildDuration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration));
                actions.Add(ActionPlans.Sounds.Stop(sounds.GetWinSound()));
            }
            else
            {
                actions.Add(ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound()));
            }
            // Batches from index 1 on each get their own play, delay and stop, one after another.
            for (int index = 1; index < animationData.Count; index++)
            {
                float longestDuration = 0;
                int iconNonScatter = -1;
                // Keeps the longest animation among animated icons; the scan breaks at the first
                // animated non-wild icon, so only icons up to and including it count.
                foreach (IconIndex iconIndex in animationData[index].IconsBatch)
                {
                    if (iconIndex.IsAnimated)
                    {
                        var icon = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
                        AbstractIntervalAction lastAction;
                        if (icon != null && icon.Actions.TryGetValue(animation, out lastAction))
                        {
                            if (lastAction.Duration > longestDuration)
                                longestDuration = lastAction.Duration;
                        }
                        // When the batch carries wild reels, wildIndex ends as the last wild icon
                        // found in the batch, and its cycle duration replaces longestDuration
                        // rather than being compared with it.
                        if (animationData[index].Wilds.Count > 0 && this.wildActivator != null)
                        {
                            var wildIconsInBatch = animationData[index].IconsBatch.Where(p => wildIcons.Any(wild => wild == p.DrawableIndex));
                            int wildIndex = -1;
                            foreach (IconIndex iconVal in wildIconsInBatch)
                            {
                                wildIndex = iconVal.DrawableIndex;
                            }
                            if (wildIndex != -1)
                            {
                                int wildPosition = wildEnumerator.GetIconIndex(wildIndex, iconIndex.Reel, iconIndex.Line, viewReels);
                                longestDuration =
                                    this.wildActivator.AnimationDuration(
                                        new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, wildPosition,WildActivator.CycleAnimation));
                            }
                        }
                        // The first animated non-wild icon picks the sound for this batch.
                        if (iconNonScatter == -1 && !wildIcons.Any(wildIcon => wildIcon == iconIndex.DrawableIndex))
                        {
                            iconNonScatter = iconIndex.DrawableIndex;
                            break;
                        }
                    }
                }
                // With no non-wild icon picked and every icon wild, the first configured wild's
                // sound is used; All is also true for an empty batch.
                if (iconNonScatter == -1)
                {
                    if (animationData[index].IconsBatch.All(icon => wildIcons.Any(wildIcon => wildIcon == icon.DrawableIndex)))
                    {
                        iconNonScatter = wildIcons.First();
                    }
                }
                // Any duration not above 0.0001 counts as missing and falls back to one blink
                // period.
                longestDuration = longestDuration > 0.0001 ? longestDuration : ActionPlans.Line.Blink(null, blinkDuration, blinkIterations).Duration;
                var soundImpl = engine.IconModel.GetIconSound(iconNonScatter);
                actions.Add(ActionPlans.Sounds.Play(soundImpl));
                actions.Add(ActionPlans.Delay(longestDuration));
                actions.Add(ActionPlans.Sounds.Stop(soundImpl));
            }
            if (actions.Count > 0)
            {
                return new SequenceAction(actions);
            }

            return new EmptyAction();
        }
    }
}
