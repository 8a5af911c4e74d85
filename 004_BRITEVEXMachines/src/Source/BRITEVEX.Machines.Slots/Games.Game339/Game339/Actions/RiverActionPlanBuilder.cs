/*
 * Builds the timed action plans (sequences and parallel groups of animations, sounds and
 * callbacks) that the reel engine plays at spin start and when wins are shown, adding a per-spin
 * feature animation. The regular, free-spin, auto-spin and scatter overrides each go to a factory
 * that reads the feature type from the feature switcher. For scatter collect and random wild, the
 * factory puts that component's animation before the line plan; for random multiplier, it runs
 * that animation in parallel with the first line phase. Each feature action is registered with the
 * skip component, which the start-spin plan clears before anything else. Bottom-panel win amounts
 * are read from the switcher when the update action runs, not when the plan is built.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Lines;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    /// <summary>
    /// Extends the anticipator and multi-icon blink builder with the feature components passed to
    /// the constructor; line data, renderer, wild settings and reel count come from the base class.
    /// </summary>
    public class RiverActionPlanBuilder : AnticipatorMultiIconBlinkActionPlanBuilder
    {
        public static readonly string MAIN_SEQUENCE = "main";

        private readonly RiverRandomWildComponent _riverRandomWildComponent;
        /// <summary>
        /// Queried at build time for the feature type, which picks the plan shape, and at run time
        /// for WinAmount and RandomMultiplierCoeficient.
        /// </summary>
        private readonly RiverFeatureSwitcherComponent _featureSwitcher;
        private readonly RiverBoatScatterPayComponent _riverBoatScatterPayComponent;
        private readonly RiverBoatRandomMultiplierComponent _riverBoatRandomMultiplierComponent;
        private readonly RiverBoatScatterBottomPanelComponent _bottomPanelComponent;
        /// <summary>
        /// Collects the feature actions built for the current spin so they can be skipped;
        /// BuildStartSpinPlan empties it at the start of each spin.
        /// </summary>
        private readonly SkipAnimationComponent _skipAnimationComponent;

        /// <summary>
        /// Passes the standard reel, line, animation and icon dependencies to the base builder and
        /// keeps only the feature components; blinkIconIndexes may be left null and goes to the
        /// base as given.
        /// </summary>
        public RiverActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, RiverFeatureSwitcherComponent featureSwitcher, RiverRandomWildComponent riverRandomWildComponent, RiverBoatScatterPayComponent riverBoatScatterPayComponent, RiverBoatRandomMultiplierComponent riverBoatRandomMultiplierComponent, RiverBoatScatterBottomPanelComponent bottomPanelComponent, SkipAnimationComponent skipAnimationComponent, int[] blinkIconIndexes = null)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator, blinkIconIndexes)
        {
            _featureSwitcher = featureSwitcher;
            _riverRandomWildComponent = riverRandomWildComponent;
            _riverBoatScatterPayComponent = riverBoatScatterPayComponent;
            _riverBoatRandomMultiplierComponent = riverBoatRandomMultiplierComponent;
            _bottomPanelComponent = bottomPanelComponent;
            _skipAnimationComponent = skipAnimationComponent;
        }

        /// <summary>
        /// Reads the feature type once, when this plan is built, to decide whether anything must be
        /// hidden before the base start-spin plan runs.
        /// </summary>
        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            // Clears the previous spin's feature actions first, so that the skip list holds only
            // actions added by the factories during this spin.
            _skipAnimationComponent.ClearActions();
            // Hiding runs to its end before the reels start; when there is nothing to hide, an
            // EmptyAction keeps the sequence shape the same.
            return new SequenceAction(BuildHideFeatureAnimation(), base.BuildStartSpinPlan(config, sounds, anticipatorConfig));
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // Regular wins take the path whose line animation is wrapped in a RepeatAction.
            return BuildRegularLineWithFeatureFactory(winLines, viewReels, config, sounds);
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // Free spins pass config.BlinkIterations as blinkIterations, while auto spins keep the
            // factory default of 1.
            return BuildCommonLineWithFeatureFactory(winLines, viewReels, config, sounds, config.BlinkIterations);
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return BuildCommonLineWithFeatureFactory(winLines, viewReels, config, sounds);
        }

        /// <summary>
        /// Scatter wins take a path that also frames each scatter icon in yellow.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            return BuildScatterLineWithFeatureFactory(winLines, viewReels, config, anticipatorConfig, sounds);
        }

        /// <summary>
        /// The win-amount update, the repeated two-phase line animation and the matching line
        /// sounds all start together in one ParallelAction; the outer sequence holds only that
        /// group.
        /// </summary>
        protected AbstractIntervalAction BuildRiverRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            AnimationLinesData allData = BuildRiverRegularLineAnimationLinesData(winLines, viewReels);

            List<AbstractIntervalAction> regularSequence = new List<AbstractIntervalAction>
            {
                new ParallelAction(GetUpdateWinAmountAction(),
                    new RepeatAction(BuildRiverRegularStartLineAnimations(viewReels, config, allData)),
                    GetStartLineSoundAction(allData, config, sounds))
            };
            return new SequenceAction(regularSequence);
        }

        protected AnimationLinesData BuildRiverRegularLineAnimationLinesData(List<Line> winLines, List<List<int>> viewReels)
        {
            var compoundData = new AnimationLinesData();
            var regularLinesData = new AnimationLinesDataItem();
            {
                foreach (var pLine in winLines.Where(line => line.LineIndex != (int)ReelsWinLines.Scatter))
                {
                    regularLinesData.LinesBatch.Add(lineModel.GetLine(pLine.LineIndex - 1));
                }
            }
            compoundData.Add(regularLinesData);

            // Uses the same scatter filter as the first loop, so the per-line items match the
            // lines in item 0 in count and order.
            foreach (var pLine in winLines.Where(p => p.LineIndex != (int)ReelsWinLines.Scatter))
            {
                regularLinesData = MakeExcludedLineDataItem(pLine, viewReels);
                compoundData.Add(regularLinesData);
            }

            return compoundData;
        }

        /// <summary>
        /// Both phases are built from the same data, blink duration, blink iterations and wild
        /// settings. The action from StartLinesOnlyAnimations finishes before the action from
        /// StartLineFramesAnimations starts.
        /// </summary>
        protected AbstractIntervalAction BuildRiverRegularStartLineAnimations(List<List<int>> viewReels, ISpinConfig config, AnimationLinesData data)
        {
            var lineOnlyAction = RiverBoatRegularWildActionPlans.Line.StartLinesOnlyAnimations(engine, lineRenderer, data, animationName,
                config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

            var singleLineAction = RiverBoatRegularWildActionPlans.Line.StartLineFramesAnimations(engine, lineRenderer, data, animationName,
                config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

            return new SequenceAction(lineOnlyAction, singleLineAction);
        }

        /// <summary>
        /// Overrides the base line sound so that its two sound phases follow the same order and
        /// timing inputs as the two animation phases in BuildRiverRegularStartLineAnimations.
        /// </summary>
        protected override AbstractIntervalAction GetStartLineSoundAction(AnimationLinesData data, ISpinConfig config, IReelSoundModel sounds)
        {
            var lineOnlySound = RiverBoatRegularWildActionPlans.Sounds.StartLinesOnlySound(engine, data, animationName,
                config.BlinkDuration, config.BlinkIterations, sounds, this.WildIcons, false);

            var singleLineSound = RiverBoatRegularWildActionPlans.Sounds.StartLineFramesSound(engine, data, animationName,
                config.BlinkDuration, config.BlinkIterations, sounds, this.WildIcons, false);

            return new SequenceAction(lineOnlySound, singleLineSound);
        }

        /// <summary>
        /// Used for free and auto spins. Unlike the regular path, it has no per-line items and no
        /// RepeatAction, so the lines play through once.
        /// </summary>
        protected AbstractIntervalAction BuildRiverCommonAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds, int blinkIterations)
        {
            // With no win lines at all, the plan is only a pause of config.NoWinDelay.
            if (winLines.Count == 0)
                return ActionPlans.Delay(config.NoWinDelay);

            AnimationLinesData allData = BuildRiverCommonLineAnimationLinesData(winLines, viewReels);

            // The win sound is started before the line animations and stopped only after the whole
            // two-phase animation has ended, because the steps run in sequence.
            List<AbstractIntervalAction> commonSequence = new List<AbstractIntervalAction>
            {
                GetUpdateWinAmountAction(),
                ActionPlans.Sounds.Play(sounds.GetWinSound()),
                BuildRiverRegularStartLineAnimations(viewReels, config, allData),
                ActionPlans.Sounds.Stop(sounds.GetWinSound()),
            };
            return new SequenceAction(commonSequence);
        }

        protected AnimationLinesData BuildRiverCommonLineAnimationLinesData(List<Line> winLines, List<List<int>> viewReels)
        {
            var compoundData = new AnimationLinesData();
            var regularLinesData = new AnimationLinesDataItem();
            {
                foreach (var pLine in winLines.Where(line => line.LineIndex != (int)ReelsWinLines.Scatter))
                {
                    regularLinesData.LinesBatch.Add(lineModel.GetLine(pLine.LineIndex - 1));
                }
            }
            compoundData.Add(regularLinesData);

            return compoundData;
        }

        /// <summary>
        /// Builds two data items. Item 0 holds the non-scatter paylines, and item 1 holds a yellow
        /// frame and a highlighted icon for each scatter position. Both are played by the same
        /// two-phase line animation and line sounds.
        /// </summary>
        public AbstractIntervalAction BuildRiverScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var compoundData = new AnimationLinesData();

            var regularLinesData = new AnimationLinesDataItem();
            foreach (var pLine in winLines.Where(p => p.LineIndex != (int)ReelsWinLines.Scatter))
            {
                regularLinesData.LinesBatch.Add(lineModel.GetLine(pLine.LineIndex - 1));
            }

            bool emptyRegularLines = regularLinesData.LinesBatch.Count == 0;
            compoundData.Add(regularLinesData);
            regularLinesData = new AnimationLinesDataItem();

            // A scatter win is the entry with LineIndex 0 whose first icon position holds a symbol
            // listed in ScatterIcons. Positions are flat indexes: the reel is index % reelCount
            // and the row is index / reelCount.
            var scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0 &&
                                                           ScatterIcons.Contains(
                                                               viewReels[p.IconsIndexes.First()%reelCount][
                                                                   p.IconsIndexes.First()/reelCount]));
            if (scatterLine != null && scatterLine.IconsIndexes != null)
            {
                foreach (var iconIndex in scatterLine.IconsIndexes)
                {
                    regularLinesData.LinesBatch.Add(new ColoringLine(Color.Yellow,
                        lineModel.GetSymbolBoundLine(iconIndex).Line));
                    // Example with reelCount 5: a flat index of 12 gives reel 2 and row 2, so the
                    // symbol is read from viewReels[2][2], since viewReels is indexed by reel
                    // first.
                    var iconIndexI = iconIndex%reelCount;
                    var iconIndexJ = iconIndex/reelCount;
                    var iconIndexValue = viewReels[iconIndexI][iconIndexJ];
                    // The global:: prefix selects ReelsEngine.BaseGame.IconIndex explicitly; each
                    // entry records the reel, the row, the symbol found there and the flag true.
                    regularLinesData.IconsBatch.Add(new global::ReelsEngine.BaseGame.IconIndex(iconIndexI, iconIndexJ,
                        iconIndexValue, true));
                }
            }
            compoundData.Add(regularLinesData);

            var sequence = new List<AbstractIntervalAction>();
            // Only when no payline won, so that the win shows scatter icons alone, does the
            // start-spin sound get stopped before the win animation begins.
            if (emptyRegularLines)
            {
                sequence.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            }
            // The win update, the line animation and the line sounds start together here and are
            // not wrapped in a RepeatAction.
            sequence.Add(new ParallelAction(GetUpdateWinAmountAction(),
                BuildRiverRegularStartLineAnimations(viewReels, config, compoundData),
                GetStartLineSoundAction(compoundData, config, sounds)));
            return new SequenceAction(sequence);
        }

        #region Build With Feature

        /// <summary>
        /// Every branch produces the regular line plan; the feature type only adds work around it.
        /// Each feature action is registered with the skip component before it is placed in the
        /// plan, so the registered object is the same one that plays.
        /// </summary>
        private AbstractIntervalAction BuildRegularLineWithFeatureFactory(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            AbstractIntervalAction result;

            var currentFeature = _featureSwitcher.GetFeatureType();

            switch (currentFeature)
            {
                // ReguralFeature and the default branch build the same plan with no feature
                // animation.
                case (int)RiverFeatureType.ReguralFeature:
                    result = BuildRiverRegularLineAnimation(winLines, viewReels, config, sounds);
                    break;
                case (int)RiverFeatureType.ScatterFinalCollect:
                    var scatterPayAction = this._riverBoatScatterPayComponent.BulidScatterPayAnimation();
                    _skipAnimationComponent.AddActionToSkip(scatterPayAction);
                    // The scatter pay animation runs to its end before the line wins are shown.
                    result = new SequenceAction(scatterPayAction, BuildRiverRegularLineAnimation(winLines, viewReels, config, sounds));
                    break;
                case (int)RiverFeatureType.RandomWild:
                    var randomWildAction = this._riverRandomWildComponent.BuildRandomWildAnimation();
                    _skipAnimationComponent.AddActionToSkip(randomWildAction);
                    result = new SequenceAction(randomWildAction, BuildRiverRegularLineAnimation(winLines, viewReels, config, sounds));
                    break;
                case (int)RiverFeatureType.RandomMultiplier:
                    var randomMultiplierSourceSequenceAction = this._riverBoatRandomMultiplierComponent.BulidRandomMultiplierAnimation();
                    _skipAnimationComponent.AddActionToSkip(randomMultiplierSourceSequenceAction);
                    // For random multiplier, the multiplier animation is not placed first. It runs
                    // in parallel with the first line phase, and the win amount is shown divided
                    // by the coefficient.
                    result = BuildRegularSequenceAnimationWithRandomMultiplier(winLines, viewReels, config,
                        sounds, randomMultiplierSourceSequenceAction);
                    break;
                default:
                    result = BuildRiverRegularLineAnimation(winLines, viewReels, config, sounds);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Same feature dispatch as the regular factory, with each branch built on the scatter line
        /// plan instead of the regular one.
        /// </summary>
        private AbstractIntervalAction BuildScatterLineWithFeatureFactory(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            AbstractIntervalAction result;

            var currentFeature = _featureSwitcher.GetFeatureType();

            switch (currentFeature)
            {
                case (int)RiverFeatureType.ReguralFeature:
                    result = BuildRiverScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds);
                    break;
                case (int)RiverFeatureType.ScatterFinalCollect:
                    var scatterPayAction = this._riverBoatScatterPayComponent.BulidScatterPayAnimation();
                    _skipAnimationComponent.AddActionToSkip(scatterPayAction);
                    result = new SequenceAction(scatterPayAction, BuildRiverScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds));
                    break;
                case (int)RiverFeatureType.RandomWild:
                    var randomWildAction = this._riverRandomWildComponent.BuildRandomWildAnimation();
                    _skipAnimationComponent.AddActionToSkip(randomWildAction);
                    result = new SequenceAction(randomWildAction, BuildRiverScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds));
                    break;
                case (int)RiverFeatureType.RandomMultiplier:
                    var randomMultiplierSourceSequenceAction = this._riverBoatRandomMultiplierComponent.BulidRandomMultiplierAnimation();
                    _skipAnimationComponent.AddActionToSkip(randomMultiplierSourceSequenceAction);
                    // The multiplier animation runs in parallel with the first scatter line phase,
                    // so it has no sequencing step of its own here.
                    result = BuildScatterSequenceAnimationWithRandomMultiplier(winLines, viewReels, config,
                        anticipatorConfig, sounds, randomMultiplierSourceSequenceAction);
                    break;
                default:
                    result = BuildRiverScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Same feature dispatch for free and auto spins, with each branch built on the common
        /// plan. blinkIterations defaults to 1 when the caller leaves it out.
        /// </summary>
        private AbstractIntervalAction BuildCommonLineWithFeatureFactory(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds, int blinkIterations = 1)
        {
            AbstractIntervalAction result;

            var currentFeature = _featureSwitcher.GetFeatureType();

            switch (currentFeature)
            {
                case (int)RiverFeatureType.ReguralFeature:
                    result = BuildRiverCommonAnimation(winLines, viewReels, config, sounds, blinkIterations);
                    break;
                case (int)RiverFeatureType.ScatterFinalCollect:
                    var scatterPayAction = this._riverBoatScatterPayComponent.BulidScatterPayAnimation();
                    _skipAnimationComponent.AddActionToSkip(scatterPayAction);
                    result = new SequenceAction(scatterPayAction, BuildRiverCommonAnimation(winLines, viewReels, config, sounds, blinkIterations));
                    break;
                case (int)RiverFeatureType.RandomWild:
                    var randomWildAction = this._riverRandomWildComponent.BuildRandomWildAnimation();
                    _skipAnimationComponent.AddActionToSkip(randomWildAction);
                    result = new SequenceAction(randomWildAction, BuildRiverCommonAnimation(winLines, viewReels, config, sounds, blinkIterations));
                    break;
                case (int)RiverFeatureType.RandomMultiplier:
                    var randomMultiplierSourceSequenceAction = this._riverBoatRandomMultiplierComponent.BulidRandomMultiplierAnimation();
                    _skipAnimationComponent.AddActionToSkip(randomMultiplierSourceSequenceAction);
                    // With no win lines, the delegate returns only the no-win delay, so the
                    // multiplier animation built and registered just above is not placed in the
                    // plan.
                    result = BuildCommonSequenceAnimationWithRandomMultiplier(winLines, viewReels, config,
                        sounds, blinkIterations, randomMultiplierSourceSequenceAction);
                    break;
                default:
                    result = BuildRiverCommonAnimation(winLines, viewReels, config, sounds, blinkIterations);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Random wild is the only feature with a removal animation; every other feature type
        /// yields an EmptyAction, which lets the start-spin sequence keep the same shape.
        /// </summary>
        private AbstractIntervalAction BuildHideFeatureAnimation()
        {
            var currentFeature = _featureSwitcher.GetFeatureType();

            switch (currentFeature)
            {
                case (int)RiverFeatureType.RandomWild:
                    return _riverRandomWildComponent.RemoveRandomWildAnimation();
                default:
                    return new EmptyAction();
            }
        }

        /// <summary>
        /// The lambda reads WinAmount when the action executes, so the switcher must hold this
        /// spin's amount by then and not when the plan is built.
        /// </summary>
        private AbstractIntervalAction GetUpdateWinAmountAction()
        {
            return new FuncAction(() => _bottomPanelComponent.SetTotalWin(_featureSwitcher.WinAmount), true);
        }

        /// <summary>
        /// When RandomMultiplierCoeficient is greater than 0, the panel shows WinAmount divided by
        /// it; for example, 300 with a coefficient of 3 shows 100. A coefficient of 0 or less shows
        /// WinAmount unchanged, which also keeps the division from running with a zero divisor.
        /// </summary>
        private AbstractIntervalAction GetUpdateRandomMultiplierWinAmountAction()
        {
            return new FuncAction(() =>
            {
                if (_featureSwitcher.RandomMultiplierCoeficient > 0)
                {
                    _bottomPanelComponent.SetTotalWin(_featureSwitcher.WinAmount/_featureSwitcher.RandomMultiplierCoeficient);
                }
                else
                {
                    _bottomPanelComponent.SetTotalWin(_featureSwitcher.WinAmount);
                }
            }, true);
        }

        /// <summary>
        /// The regular multiplier plan has two steps. First, the lines-only animation and sound,
        /// the divided win update and the multiplier animation run in parallel. Second, a repeated
        /// sequence of the line-frames animation and then the lines-only animation runs alongside
        /// the line-frames sound.
        /// </summary>
        private AbstractIntervalAction BuildRegularSequenceAnimationWithRandomMultiplier(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds, SourceSequenceAction skipAction)
        {
            AnimationLinesData allData = BuildRiverRegularLineAnimationLinesData(winLines, viewReels);

            var startLinesOnlySound = RiverBoatRegularWildActionPlans.Sounds.StartLinesOnlySound(engine, allData, animationName,
                config.BlinkDuration, config.BlinkIterations, sounds, this.WildIcons, false);

            var startLineFramesSound = RiverBoatRegularWildActionPlans.Sounds.StartLineFramesSound(engine, allData, animationName,
                config.BlinkDuration, config.BlinkIterations, sounds, this.WildIcons, false);

            var startLinesOnlyAnimation = RiverBoatRegularWildActionPlans.Line.StartLinesOnlyAnimations(engine, lineRenderer, allData, animationName,
                config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

            var startLineFramesAnimaiton = RiverBoatRegularWildActionPlans.Line.StartLineFramesAnimations(engine, lineRenderer, allData, animationName,
                config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

            var regularSequence = new List<AbstractIntervalAction>();

            // skipAction is the multiplier animation itself, so the first step lasts until it ends
            // or is skipped, whichever gives the group its duration.
            var updateSoundAnimationUpdateWinAmountWithRandomMultiplerAction = new ParallelAction(startLinesOnlyAnimation, startLinesOnlySound, GetUpdateRandomMultiplierWinAmountAction(), skipAction);
            // The same startLinesOnlyAnimation object is used in both the first step and the
            // repeated sequence, as are the other actions built above.
            var soundAnimationAction = new ParallelAction(
                new RepeatAction(new SequenceAction(
                    startLineFramesAnimaiton,
                    startLinesOnlyAnimation)),
                startLineFramesSound);

            regularSequence.Add(updateSoundAnimationUpdateWinAmountWithRandomMultiplerAction);
            regularSequence.Add(soundAnimationAction);

            return new SequenceAction(regularSequence);
        }

        /// <summary>
        /// The common multiplier plan has no repeat and no line sound actions. The win sound plays
        /// from the first step until after the line-frames animation ends.
        /// </summary>
        private AbstractIntervalAction BuildCommonSequenceAnimationWithRandomMultiplier(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config,
                                                                                        IReelSoundModel sounds, int blinkIterations, SourceSequenceAction skipAction)
        {
            // With no win lines, the plan is only a pause of config.NoWinDelay.
            if (winLines.Count == 0)
                return ActionPlans.Delay(config.NoWinDelay);

            AnimationLinesData allData = BuildRiverCommonLineAnimationLinesData(winLines, viewReels);

            var startLinesOnlyAnimation = RiverBoatRegularWildActionPlans.Line.StartLinesOnlyAnimations(engine, lineRenderer, allData, animationName,
                config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

            var startLineFramesAnimaiton = RiverBoatRegularWildActionPlans.Line.StartLineFramesAnimations(engine, lineRenderer, allData, animationName,
                config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

            // The lines-only animation, the start of the win sound, the divided win update and the
            // multiplier animation all begin together.
            var updateSoundAnimationUpdateWinAmountWithRandomMultiplerAction = new ParallelAction(startLinesOnlyAnimation,
                ActionPlans.Sounds.Play(sounds.GetWinSound()), GetUpdateRandomMultiplierWinAmountAction(), skipAction);

            List<AbstractIntervalAction> commonSequence = new List<AbstractIntervalAction>
            {
                updateSoundAnimationUpdateWinAmountWithRandomMultiplerAction,
                startLineFramesAnimaiton,
                ActionPlans.Sounds.Stop(sounds.GetWinSound()),
            };
            return new SequenceAction(commonSequence);
        }

        /// <summary>
        /// Builds the same two items as BuildRiverScatterLineAnimation: non-scatter paylines, then
        /// yellow frames and icons at the scatter positions. It then plays the lines-only phase in
        /// parallel with the multiplier animation and the divided win update, followed by the
        /// line-frames phase with its sound, without repeating.
        /// </summary>
        private AbstractIntervalAction BuildScatterSequenceAnimationWithRandomMultiplier(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config,
                                                                                        IAnticipationConfig anticipatorConfig, IReelSoundModel sounds,
                                                                                        SourceSequenceAction skipAction)
        {
            var compoundData = new AnimationLinesData();

            var regularLinesData = new AnimationLinesDataItem();
            foreach (var pLine in winLines.Where(p => p.LineIndex != (int)ReelsWinLines.Scatter))
            {
                regularLinesData.LinesBatch.Add(lineModel.GetLine(pLine.LineIndex - 1));
            }

            // Recorded before regularLinesData is replaced with the scatter item, since only item
            // 0 decides whether the start-spin sound is stopped.
            bool emptyRegularLines = regularLinesData.LinesBatch.Count == 0;
            compoundData.Add(regularLinesData);
            regularLinesData = new AnimationLinesDataItem();

            // Matches the scatter entry by LineIndex 0 and a ScatterIcons symbol at its first flat
            // position, which maps to reel index % reelCount and row index / reelCount.
            var scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0 &&
                                                           ScatterIcons.Contains(
                                                               viewReels[p.IconsIndexes.First() % reelCount][
                                                                   p.IconsIndexes.First() / reelCount]));
            if (scatterLine != null && scatterLine.IconsIndexes != null)
            {
                foreach (var iconIndex in scatterLine.IconsIndexes)
                {
                    regularLinesData.LinesBatch.Add(new ColoringLine(Color.Yellow,
                        lineModel.GetSymbolBoundLine(iconIndex).Line));
                    var iconIndexI = iconIndex % reelCount;
                    var iconIndexJ = iconIndex / reelCount;
                    var iconIndexValue = viewReels[iconIndexI][iconIndexJ];
                    regularLinesData.IconsBatch.Add(new global::ReelsEngine.BaseGame.IconIndex(iconIndexI, iconIndexJ,
                        iconIndexValue, true));
                }
            }
            compoundData.Add(regularLinesData);

            var startLinesOnlyAnimation = RiverBoatRegularWildActionPlans.Line.StartLinesOnlyAnimations(engine, lineRenderer, compoundData, animationName,
                config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

            var startLineFramesAnimaiton = RiverBoatRegularWildActionPlans.Line.StartLineFramesAnimations(engine, lineRenderer, compoundData, animationName,
                config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

            var startLinesOnlySound = RiverBoatRegularWildActionPlans.Sounds.StartLinesOnlySound(engine, compoundData, animationName,
                config.BlinkDuration, config.BlinkIterations, sounds, this.WildIcons, false);

            var startLineFramesSound = RiverBoatRegularWildActionPlans.Sounds.StartLineFramesSound(engine, compoundData, animationName,
                config.BlinkDuration, config.BlinkIterations, sounds, this.WildIcons, false);

            var sequence = new List<AbstractIntervalAction>();
            // Stopping the start-spin sound comes before the parallel group, and only when no
            // payline won.
            if (emptyRegularLines)
            {
                sequence.Add(ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()));
            }
            var updateSoundAnimationUpdateWinAmountWithRandomMultiplerAction = new ParallelAction(startLinesOnlyAnimation, startLinesOnlySound, GetUpdateRandomMultiplierWinAmountAction(), skipAction);
            // Unlike the regular multiplier plan, the line-frames phase and its sound run once
            // here, with no RepeatAction around them.
            var soundAnimationAction = new ParallelAction(
                startLineFramesAnimaiton,
                startLineFramesSound);
            sequence.Add(updateSoundAnimationUpdateWinAmountWithRandomMultiplerAction);
            sequence.Add(soundAnimationAction);

            return new SequenceAction(sequence);
        }

        #endregion
    }
}
