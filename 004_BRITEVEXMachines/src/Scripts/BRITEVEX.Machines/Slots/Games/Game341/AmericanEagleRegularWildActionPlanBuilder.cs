/*
 * Builds the timed action plans the reel engine plays when reels stop with anticipation and when
 * wins are shown in regular, auto-spin, free-spin, bonus and scatter modes. Each public
 * Build*LineAnimation override runs its Build*Custom body between BuildStartWildAnimation and
 * BuildStopAnimIntervalAction. BuildStartWildAnimation starts the reel animation and any big wild
 * popup. BuildStopAnimIntervalAction stops the reel animation and removes sticky wilds. The bodies
 * fill an AnimationLinesData whose items StartLineAnimations turns into line drawing, blinking,
 * icon animations and sticky-wild actions. AnticipationSpinStop builds the reel-by-reel stop
 * sequence, counting matching icons per anticipator and speeding up the remaining reels. The two
 * components given to the constructor carry the sticky-wild and reel-animation state that these
 * plans share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Extensions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.SequentialAnimations;
using BRITEVEX.Machines.Slots.Games.Common;
using static BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using Sounds = BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans.Sounds;
using Spin = ReelsEngine.BaseGame.ActionPlans.Spin;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    /// <summary>
    /// This class provides action plans for regular wild games
    /// </summary>
    public class AmericanEagleRegularWildActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Supplies the big-popup action, whose use depends on its WildAnimationType. Also supplies
        /// the actions that set, stop and remove sticky wilds, which are added in
        /// StartLineAnimations and BuildStopAnimIntervalAction.
        /// </summary>
        private readonly AmericanEagleWildComponent _americanEagleWildComponent;
        /// <summary>
        /// Its reel animation starts before a win presentation when at least one pay line won, and
        /// is stopped at the end of every presentation.
        /// </summary>
        private readonly AmericanEagleReelAnimationComponent _americanEagleReelAnimationComponent;

        /// <summary>
        /// Shared arguments go to the base builder. The two components are stored unchecked, so a
        /// null one is first dereferenced when a plan that uses it is built.
        /// </summary>
        public AmericanEagleRegularWildActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, AmericanEagleWildComponent americanEagleWildComponent,AmericanEagleReelAnimationComponent americanEagleReelAnimationComponent)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _americanEagleWildComponent = americanEagleWildComponent;
            _americanEagleReelAnimationComponent = americanEagleReelAnimationComponent;
        }

        /// <summary>
        /// Runs the custom reel-by-reel stop sequence first, then fades out the start-spin sound,
        /// so the spin sound lasts until every reel has stopped.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            // Built with the same true flag the other stop-sequence wrappers in this file pass.
            return new SequenceAction(new List<AbstractIntervalAction>
                {
                    AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
                    Sounds.FadeStop(sounds.GetStartSpinSound())
                }, true);
        }

        /// <summary>
        /// The wrapper gives the ordering every presentation here shares: start wilds and reel
        /// animation, then show the lines, then stop the reel animation and clear sticky wilds.
        /// </summary>
        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildStartWildAnimation(winLines),BuildCustomRegularLineAnimation(winLines,viewReels,config,sounds),BuildStopAnimIntervalAction());
        }

        public AbstractIntervalAction BuildCustomRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            AnimationLinesData linesData = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            // LineIndex is one-based here, since GetLine takes LineIndex - 1. Index 0 marks a win
            // with no pay line, the kind the scatter plan looks for, and it is skipped.
            foreach (Line line in winLines.Where(line => line.LineIndex != 0))
            {
                item.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }
            linesData.Add(item);

            // Zero-index wins are skipped again, so they get no per-line item either.
            foreach (Line line in winLines.Where(p => p.LineIndex != 0))
            {
                item = MakeExcludedLineDataItem(line, viewReels);
                linesData.Add(item);
            }

            // RepeatAction keeps cycling the line animations. The start-line sound from the base
            // class runs in parallel with them.
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>
                {
                    new ParallelAction(
                        new RepeatAction(StartLineAnimations(engine, lineRenderer, linesData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator)),
                        GetStartLineSoundAction(linesData, config, sounds))
                };

            return new SequenceAction(actions);
        }

        /// <summary>
        /// Auto-spin presentation uses the same start/stop frame as the regular one, with a
        /// different body.
        /// </summary>
        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildStartWildAnimation(winLines),BuildCustomAutoSpinsLineAnimation(winLines, viewReels, config, sounds),BuildStopAnimIntervalAction());
        }

        /// <summary>
        /// The sticky-wild highlight and the base class's common line animation run at the same
        /// time. Both take their blink count from config.BlinkIterations.
        /// </summary>
        public AbstractIntervalAction BuildCustomAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new ParallelAction(BuildSpecialWildFreespinAutospinAnimation(winLines, viewReels, config, sounds),BuildCommonAnimation(winLines,viewReels,config,sounds,config.BlinkIterations));
        }

        /// <summary>
        /// Free-spin presentation, framed like the other modes.
        /// </summary>
        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildStartWildAnimation(winLines),BuildCustomFreeSpinsLineAnimation(winLines, viewReels, config, sounds),BuildStopAnimIntervalAction());
        }

        /// <summary>
        /// Same body as the auto-spin one, so a change here is usually needed there as well.
        /// </summary>
        public AbstractIntervalAction BuildCustomFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            
            return new ParallelAction(BuildSpecialWildFreespinAutospinAnimation(winLines, viewReels, config, sounds),BuildCommonAnimation(winLines,viewReels,config,sounds,config.BlinkIterations));
        }

        /// <summary>
        /// Every icon position from every winning line is decoded from its flat index into a reel
        /// and a row. Only icons whose id is listed in ReplacingIconReels for that reel are kept.
        /// They go into a single item that has no lines, so in StartLineAnimations only the final
        /// special-wild block, enabled by the true flag, acts on them.
        /// </summary>
        private AbstractIntervalAction BuildSpecialWildFreespinAutospinAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            AnimationLinesData linesData = new AnimationLinesData();
            List<int> iconsIndexFilter = new List<int>();
            // A position shared by several winning lines appears here once per line.
            foreach (Line line in winLines)
            {
                iconsIndexFilter.AddRange(line.IconsIndexes);
            }

            AnimationLinesDataItem item = new AnimationLinesDataItem();
            foreach (int index in iconsIndexFilter)
            {
                // Flat indexes run row by row across the reels. With reelCount 5, index 12 gives
                // reel 12 % 5 = 2 and row 12 / 5 = 2.
                int reel = index % reelCount;
                int line = index / reelCount;
                // viewReels is indexed [reel][row] and holds the icon id shown there.
                int filteredIconIndex = viewReels[reel][line];
                if (AmericanEagleConstants.ReplacingIconReels[reel].Contains(filteredIconIndex))
                {
                    // The linear search on reel, row and id stops a position shared by two winning
                    // lines from being animated and made sticky twice.
                    bool isAlreadyInList = false;
                    for (int i = 0; i < item.IconsBatch.Count; i++)
                    {
                        if (item.IconsBatch[i].Reel == reel && item.IconsBatch[i].Line == line &&
                            item.IconsBatch[i].DrawableIndex == filteredIconIndex)
                        {
                            isAlreadyInList = true;
                            break;
                        }
                    }
                    if (!isAlreadyInList)
                    {
                        // The true flag marks the icon as animated, which the special-wild block
                        // in StartLineAnimations requires.
                        item.IconsBatch.Add(new IconIndex(reel, line, filteredIconIndex, true));
                    }
                }
            }
            linesData.Add(item);

            // Unlike the regular body, this one is not wrapped in RepeatAction. The sound call
            // passes the same activator and wild data as the animation.
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>
                {
                    new ParallelAction(
                        StartLineAnimations(engine, lineRenderer, linesData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator,true),
                        ReelsEngine.BaseGame.ActionPlans.Sounds.StartLineSound(engine, linesData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator))
                };
            // Wraps the single parallel action once more; the result plays the same as the inner
            // action.
            return new ParallelAction(actions);
        }

        /// <summary>
        /// Bonus presentation, framed like the other modes.
        /// </summary>
        public override AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildStartWildAnimation(winLines),BuildCustomBonusLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds), BuildStopAnimIntervalAction());
        }

        /// <summary>
        /// The first item batches all won pay lines. The second item frames every winning icon
        /// whose id is in the base class's _bonusIcons with a yellow bounding line and marks it
        /// animated. Positions are gathered from all lines, including zero-index wins, before
        /// filtering.
        /// </summary>
        public AbstractIntervalAction BuildCustomBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            AnimationLinesData linesData = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            List<int> iconsIndexFilter = new List<int>();
            foreach (Line line in winLines)
            {
                // Zero-index wins add no pay line, but their icons still reach the bonus filter
                // below.
                if (line.LineIndex != 0)
                {
                    item.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
                }
                iconsIndexFilter.AddRange(line.IconsIndexes);
            }

            linesData.Add(item);

            // The first item is already stored in linesData, so reassigning the variable starts a
            // second item.
            item = new AnimationLinesDataItem();
            foreach (int index in iconsIndexFilter)
            {
                int reel = index % reelCount;
                int line = index / reelCount;
                int filteredIconIndex = viewReels[reel][line];
                if (_bonusIcons.Contains(filteredIconIndex))
                {
                    // GetSymbolBoundLine takes the flat index directly, while the icon entry below
                    // uses the decoded reel and row.
                    item.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));
                    item.IconsBatch.Add(new IconIndex(reel, line, filteredIconIndex, true));
                }
            }
            linesData.Add(item);

            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>
                {
                    new ParallelAction(
                        StartLineAnimations(engine, lineRenderer, linesData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                        ReelsEngine.BaseGame.ActionPlans.Sounds.StartLineSound(engine, linesData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels, wildActivator))
                };
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Scatter presentation, framed like the other modes.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(BuildStartWildAnimation(winLines),BuildCustomScatterLineAnimation(winLines,viewReels,config,anticipatorConfig,sounds), BuildStopAnimIntervalAction());
        }

        /// <summary>
        /// The first item batches the won pay lines. The second item holds the scatter win: the
        /// first zero-index win whose first icon shows a scatter id. Each of its icons is framed in
        /// yellow and animated.
        /// </summary>
        public AbstractIntervalAction BuildCustomScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            AnimationLinesData linesData = new AnimationLinesData();
            AnimationLinesDataItem item = new AnimationLinesDataItem();
            foreach (Line line in winLines.Where(p => p.LineIndex != 0))
            {
                item.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }

            // Captured before the item is replaced, because it later decides whether the
            // start-spin sound is stopped.
            bool isPayLinesExist = item.LinesBatch.Count > 0;
            linesData.Add(item);

            item = new AnimationLinesDataItem();
            // Only the first icon of a zero-index win is tested against ScatterIcons.
            // FirstOrDefault keeps only the first match, so any further zero-index wins are not
            // shown here.
            Line scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
            if (scatterLine != null && scatterLine.IconsIndexes != null)
            {
                foreach (int index in scatterLine.IconsIndexes)
                {
                    item.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(index).Line));

                    int reel = index % reelCount;
                    int line = index / reelCount;
                    int filteredIconIndex = viewReels[reel][line];
                    item.IconsBatch.Add(new IconIndex(reel, line, filteredIconIndex, true));
                }
            }

            // The second item is added even when no scatter win was found; it is then empty.
            linesData.Add(item);
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

            // Only when no pay line won is the start-spin sound stopped before the scatter
            // animation; otherwise it is left as it is here.
            if (!isPayLinesExist)
            {
                actions.Add(Sounds.Stop(sounds.GetStartSpinSound()));
            }

            // Uses RegularWildActionPlans.Sounds.StartLineSound, which takes fewer arguments than
            // the ReelsEngine version used by the bonus and free-spin bodies.
            actions.Add(new ParallelAction(
                StartLineAnimations(engine, lineRenderer, linesData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
                
                RegularWildActionPlans.Sounds.StartLineSound(engine, linesData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons)));
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Returns a sequence holding the reel animation start (when a pay line won) and the big
        /// popup (when the wild type is Big or BigGold). When neither applies it returns an
        /// EmptyAction, so callers can always put the result first in a sequence.
        /// </summary>
        private AbstractIntervalAction BuildStartWildAnimation(List<Line> winLines)
        {
            List<AbstractIntervalAction> list = new List<AbstractIntervalAction>();
            if (IsWinLines(winLines))
            {
                list.Add(_americanEagleReelAnimationComponent.StartReelAnimation());
            }
            if(_americanEagleWildComponent.WildAnimationType == WildAnimationType.Big 
                || _americanEagleWildComponent.WildAnimationType == WildAnimationType.BigGold)
            {
                list.Add(_americanEagleWildComponent.GetBigPopupAction());
            }
            
            if (list.Count > 0)
            {
                return new SequenceAction(list);
            }
            return new EmptyAction();
        }

        /// <summary>
        /// Closes every presentation built here. The reel animation stop and the sticky-wild
        /// removal run in parallel.
        /// </summary>
        public AbstractIntervalAction BuildStopAnimIntervalAction()
        {
            return new ParallelAction(_americanEagleReelAnimationComponent.StopReelAnimation(), _americanEagleWildComponent.RemoveStickyWild());
        }

        /// <summary>
        /// Builds a flat list of steps for each reel in order: a delay, engine.Stop for that reel,
        /// then the anticipation work. anticipatedCounter[i] counts reels that anticipator i has
        /// seen. fulfillAnticipationCounter[i] counts reels where its icon counted.
        /// anticipationShutDown[i] ends all further work for i once a win can no longer be reached.
        /// Steps go in at recorded list positions, so the delay slot can be replaced or wrapped and
        /// acceleration can sit right after a reel's Stop.
        /// </summary>
        public AbstractIntervalAction AnticipationSpinStop(ReelEngine engine,
            List<List<int>> viewReels, IAnticipationConfig anticipationConfig, ISpinConfig spinConfig,
            IReelAnimationActivator anticipatorActivators, IReelSoundModel sounds)
        {
            // The wrapper adds MinIconsForAnticipation, which is 1 for every anticipator.
            IAnticipationConfigExtension config = new AnticipationConfigExtension(anticipationConfig);
            // These three arrays are indexed by position in AnticipationIcons, not by reel.
            int[] anticipatedCounter = new int[config.AnticipationIcons.Length];
            int[] fulfillAnticipationCounter = new int[config.AnticipationIcons.Length];
            var anticipationShutDown = new bool[config.AnticipationIcons.Length];
            var sequenceActions = new List<AbstractIntervalAction>();
            // Only the vertical component is set. GetAnticipationAcceleration applies this
            // velocity to the reels after an accelerating one.
            var anticipationVelocity = new Vector2D(0.0F, config.AnticipatedSpinSpeed);
            // Plays the per-reel stop sound whenever the engine raises ReelDirectionChange for a
            // reel; a null sound is skipped.
            Action<int> playstop = reel =>
            {
                var sound = sounds.GetStopReelSound(reel);
                if (sound != null)
                    sound.Play();
            };
            // Subscribed as the first step, so stop sounds are heard during this sequence. The
            // final step of the sequence unsubscribes it.
            sequenceActions.Add(new FuncAction(() => engine.ReelDirectionChange += playstop, true));
            var isPlayAccelerationSound = false;
            for (var currentReel = 0; currentReel < viewReels.Count; currentReel++)
            {
                // The for-loop variable is shared by all iterations, so lambdas capture this
                // per-reel copy instead. Capturing currentReel would make every deferred action
                // see the final value.
                var closureReel = currentReel;
                // Position of this reel's delay slot, which later branches replace or wrap.
                var currentReelAction = sequenceActions.Count;
                // After a reel that triggered acceleration, the delay grows with the reel index.
                // With SpinStopDelay 0.2, reel 3 then waits 0.2 + 0.2 * 3 = 0.8; otherwise it
                // waits 0.2.
                sequenceActions.Add(Delay(isPlayAccelerationSound ? spinConfig.SpinStopDelay + spinConfig.SpinStopDelay * closureReel : spinConfig.SpinStopDelay));
                sequenceActions.Add(new FuncAction(() => engine.Stop(closureReel, viewReels[closureReel]), true));

                // Acceleration is inserted here, right after this reel's Stop, ahead of any waits
                // appended later for the same reel.
                var iconAnticipationIndex = sequenceActions.Count;
                // Cleared after the delay above has read it, so only the reel right after an
                // accelerating reel gets the longer delay.
                isPlayAccelerationSound = false;
                for (int i = 0; i < config.AnticipationIcons.Length; i++)
                {
                    // Anticipators that are shut down, or that do not list this reel in
                    // AnticipationReels, are skipped.
                    if (!anticipationShutDown[i] && Array.IndexOf(config.AnticipationReels[i], closureReel) != -1)
                    {
                        int closureAnticipator = i;
                        anticipatedCounter[i]++;

                        //Если это последний барабан для выигрыша, то уменьшаем задержку перед остановкой барабана
                        //на продолжительность анимации анитиипирования
                        if (fulfillAnticipationCounter[closureAnticipator] >= config.MinIconsForWin[closureAnticipator] - 1)
                        {
                            // The slot is replaced outright, including any longer delay chosen
                            // above. With MinIconsForWin 3 this happens once two reels have
                            // counted.
                            sequenceActions[currentReelAction] = Delay(config.ContinueDurationAnticipating);
                        }

                        // For anticipation icons 2 and 9 the id to look for depends on the reel,
                        // through ReplacingIconReels.
                        int iconIndex = GetAnticipationIcon(closureReel, config.AnticipationIcons[i]);
                        // FindIndex gives the first row holding the icon, or -1 when the reel does
                        // not show it.
                        int iconPosition = viewReels[closureReel].FindIndex(x => x == iconIndex);

                        // The count matters because the reel-specific ids from ReplacingIconReels
                        // count toward the anticipation only when three of them fill the reel.
                        int currentIconCountInReel = 0;
                        for (int iconIndexInReel = 0; iconIndexInReel < viewReels[closureReel].Count; iconIndexInReel++)
                        {
                            if (viewReels[closureReel][iconIndexInReel] == iconIndex)
                            {
                                currentIconCountInReel++;
                            }
                        }

                        // First branch: the icon shows and is one of this reel's reel-specific
                        // ids.
                        if (viewReels[closureReel].Contains(iconIndex) &&
                           AmericanEagleConstants.ReplacingIconReels[closureReel].Contains(iconIndex))
                        {
                            //Если на данном барабане несколько одинаковых специальных дикийонов
                            //Учитываем этот факт.
                            if (currentIconCountInReel == 3 && fulfillAnticipationCounter[closureAnticipator] == closureReel)
                            {
                                // The counter advances only while it equals the reel index. With
                                // counter 2, reel 2 showing three of its id raises it to 3; reel 3
                                // could not, because the counter would have to be 3.
                                fulfillAnticipationCounter[closureAnticipator]++;
                            }

                            if (fulfillAnticipationCounter[closureAnticipator] > 0)
                            {
                                // Acceleration starts only on the reel that just raised the
                                // counter. Example: reel 1 after the counter reaches 2
                                // accelerates, while reel 2 with the counter still 2 only waits
                                // for its stop.
                                if (closureReel == fulfillAnticipationCounter[closureAnticipator] - 1)
                                {
                                    isPlayAccelerationSound = true;
                                    sequenceActions.Insert(iconAnticipationIndex,
                                     new SequenceAction(GetAnticipationAcceleration(closureReel, sounds, config, anticipationVelocity), true));
                                }
                                else
                                {
                                    sequenceActions.Add(Spin.WaitForStopReel(engine, closureReel));
                                }
                            }

                            if (fulfillAnticipationCounter[closureAnticipator] > 0)
                            {
                                // These steps go in front of this reel's delay, so activator
                                // changes happen before the reel is stopped.
                                var insertActions = new List<AbstractIntervalAction>();
                                // On the last view reel, the previous reel's anticipation
                                // animation is stopped.
                                if (closureReel == viewReels.Count - 1)
                                {
                                    insertActions.Add(new FuncAction(() => anticipatorActivators.Stop(new ReelActivatorParameters(closureReel - 1, closureAnticipator, -1, closureAnticipator)), true));
                                }
                                // The animation on this reel starts only while the counter has
                                // kept pace with the reel index.
                                if (fulfillAnticipationCounter[closureAnticipator] >= closureReel)
                                {
                                    insertActions.Add(new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, iconPosition, iconIndex, closureAnticipator)), true));
                                }
                                insertActions.Add(sequenceActions[currentReelAction]);
                                sequenceActions[currentReelAction] = new SequenceAction(insertActions);

                                // The anticipator sound plays only when three reel-specific icons
                                // fill the reel.
                                if (currentIconCountInReel == 3)
                                {
                                    sequenceActions.Add(Sounds.Play(sounds.GetAnticipatorSound(closureReel, iconIndex)));
                                }
                            }

                            // When the reel is the last entry in ReplacingIconReels, a final step
                            // stops every anticipation animation and sound listed there.
                            if (closureReel == AmericanEagleConstants.ReplacingIconReels.Count - 1)
                            {
                                sequenceActions.Add(new FuncAction(() =>
                                {
                                    //Перебрать весь массив и выключить все имеющиеся анимации аннтиципирования
                                    for (int j = 0; j < AmericanEagleConstants.ReplacingIconReels.Count; j++)
                                    {
                                        for (int k = 0; k < AmericanEagleConstants.ReplacingIconReels[j].Length; k++)
                                        {
                                            anticipatorActivators.Stop(new ReelActivatorParameters(j,
                                                AmericanEagleConstants.ReplacingIconReels[j][k], -1,
                                                AmericanEagleConstants.ReplacingIconReels[j][k]));

                                            // Sounds are looked up per reel and icon id; a missing
                                            // sound is skipped.
                                            var sound = sounds.GetAnticipatorSound(j, AmericanEagleConstants.ReplacingIconReels[j][k]);
                                            if (sound != null)
                                                sound.Stop();
                                        }
                                    }
                                }, true));
                            }
                        }
                        else if (viewReels[closureReel].Contains(iconIndex) &&
                            !AmericanEagleConstants.ReplacingIconReels[closureReel].Contains(iconIndex))
                        {
                            // Second branch: any other occurrence counts at once. Since
                            // MinIconsForAnticipation is 1, only the first hit can accelerate, and
                            // only if enough reels remain. With 5 reels and MinIconsForWin 3, a
                            // first hit on reel 2 accelerates (5 - 2 = 3) but one on reel 3 does
                            // not.
                            fulfillAnticipationCounter[closureAnticipator]++;
                            //проверка параметра MinIconsForAnticipation для текущего аниципатора
                            //Если количество обьектов достигло заданной величины, то запускаем анимацию этого аниципатора
                            if (fulfillAnticipationCounter[closureAnticipator] == config.MinIconsForAnticipation[closureAnticipator] &&
                                viewReels.Count - closureReel >= config.MinIconsForWin[closureAnticipator])
                            {
                                isPlayAccelerationSound = true;
                                sequenceActions.Insert(iconAnticipationIndex,
                                new SequenceAction(GetAnticipationAcceleration(closureReel, sounds, config, anticipationVelocity), true));
                            }
                            else
                            {
                                // Without acceleration the sequence simply waits for this reel to
                                // stop before its icon animation starts.
                                sequenceActions.Add(Spin.WaitForStopReel(engine, closureReel));
                            }
                            // Every hit starts the anticipation animation at the icon's first row
                            // and plays its anticipator sound in parallel.
                            sequenceActions.Add(new ParallelAction(new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, iconPosition, iconIndex, closureAnticipator)), true), Sounds.Play(sounds.GetAnticipatorSound(closureReel, iconIndex))));
                        }
                        //В случае если после добавления последнего ряда анимаций не хватает для победы ниодного анимацинного set-а 
                        // т.е остальных анимаций необоходимых для победы в оставшейся части комбинации не хватит даже если они все сыграют
                        else if ((config.AnticipationReels[i].Length - anticipatedCounter[i] + fulfillAnticipationCounter[closureAnticipator]) < config.MinIconsForWin[closureAnticipator])
                        {
                            // Example: 5 anticipation reels, MinIconsForWin 3, after reel 2 with 3
                            // reels seen and counter 0, 5 - 3 + 0 = 2 < 3, so no win is possible.
                            // Cleanup runs only when something was started (counter above 0); the
                            // anticipator is shut down either way.
                            if (fulfillAnticipationCounter[closureAnticipator] != 0)
                            {
                                // Cleanup for anticipators that use reel-specific ids. The
                                // previous reel's animation stops before this reel's delay. The
                                // sequence waits for this reel, stops the acceleration sound and
                                // then clears every anticipation animation and sound.
                                if (AmericanEagleConstants.ReplacingIconReels[closureReel].Contains(iconIndex))
                                {
                                    List<AbstractIntervalAction> insertActions = new List<AbstractIntervalAction>();
                                    insertActions.Add(new FuncAction(() => anticipatorActivators.Stop(new ReelActivatorParameters(closureReel - 1, closureAnticipator, -1, closureAnticipator)), true));
                                    if (fulfillAnticipationCounter[closureAnticipator] == closureReel)
                                    {
                                        insertActions.Add(new FuncAction(() => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, iconPosition, iconIndex, closureAnticipator)), true));
                                    }
                                    insertActions.Add(sequenceActions[currentReelAction]);
                                    sequenceActions[currentReelAction] = new SequenceAction(insertActions);
                                    sequenceActions.Add(Spin.WaitForStopReel(engine, closureReel));
                                    sequenceActions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
                                    sequenceActions.Add(new FuncAction(() =>
                                    {
                                        //Перебрать весь массив и выключить все имеющиеся анимации аннтиципирования
                                        for (int j = 0; j < AmericanEagleConstants.ReplacingIconReels.Count; j++)
                                        {
                                            for (int k = 0; k < AmericanEagleConstants.ReplacingIconReels[j].Length; k++)
                                            {
                                                anticipatorActivators.Stop(new ReelActivatorParameters(j,
                                                    AmericanEagleConstants.ReplacingIconReels[j][k], -1,
                                                    AmericanEagleConstants.ReplacingIconReels[j][k]));

                                                var sound = sounds.GetAnticipatorSound(j, AmericanEagleConstants.ReplacingIconReels[j][k]);
                                                if (sound != null)
                                                    sound.Stop();
                                            }
                                        }
                                    }, true));
                                }
                                else
                                {

                                    // Cleanup for other anticipators. The acceleration sound stops
                                    // at once.
                                    sequenceActions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
                                    // when we are losing we want to wait the end of animation and then stop
                                    bool isLose = fulfillAnticipationCounter[i] < config.MinIconsForWin[closureAnticipator];
                                    if (isLose)
                                    {
                                        sequenceActions.Add(Spin.WaitForStopReel(engine, closureReel));
                                    }

                                    // Reels showing the icon are found while the plan is built
                                    // from viewReels, not when the step runs.
                                    var affectedReels = viewReels.Select((r, index) => new { Reels = r, Index = index }).Where(r => r.Reels.Contains(iconIndex))
                                        .Select(r => r.Index).ToList();

                                    sequenceActions.Add(new FuncAction(() =>
                                    {
                                        foreach (var reelIndex in affectedReels)
                                        {
                                            // Only reels in this anticipator's AnticipationReels
                                            // are touched. Their sounds always stop, but their
                                            // animations are stopped only on a loss.
                                            if (Array.IndexOf(config.AnticipationReels[closureAnticipator],
                                                    reelIndex) >= 0)
                                            {
                                                if (isLose)
                                                {
                                                    anticipatorActivators.Stop(new ReelActivatorParameters(reelIndex,
                                                        closureAnticipator, -1,
                                                        closureAnticipator));
                                                }

                                                var sound = sounds.GetAnticipatorSound(reelIndex, closureAnticipator);
                                                if (sound != null)
                                                    sound.Stop();
                                            }
                                        }
                                    }, true));
                                }
                            }
                            // Once set, later reels skip this anticipator entirely, so no more
                            // counting, acceleration or cleanup happens for it.
                            anticipationShutDown[i] = true;
                        }
                    }
                }
            }
            // The closing steps wait for the engine's last reel, taken from ReelConfig rather than
            // viewReels, then stop the acceleration sound.
            sequenceActions.Add(Spin.WaitForStopReel(engine, engine.ReelConfig.ReelCount-1));
            sequenceActions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
            // Detaches the stop-sound handler only on the next ReelStoped event after this step,
            // using a one-shot handler that also removes itself.
            sequenceActions.Add(new FuncAction(() =>
            {
                // Declared as null first so the lambda can refer to itself when unsubscribing.
                Action<int> stop = null;
                stop = _ =>
                {
                    engine.ReelStoped -= stop;
                        engine.ReelDirectionChange -= playstop;
                    
                    
                };
                engine.ReelStoped += stop;
            }, true));
            // The true flag matches the one passed by BuildStopAnticipatedSpinPlan.
            return new SequenceAction(sequenceActions, true);
        }

        /// <summary>
        /// Turns AnimationLinesData into one sequence. The first item, if it has lines, draws them,
        /// starts looping wild animations and blinks. Each later item switches wild animations from
        /// the previous item, animates its icons and sticky wilds, draws its lines, blinks, then
        /// stops its animations and clears the lines. With isSpecialWildIconBehavior, the first
        /// item's reel-specific icons also get a start, blink and stop of their own.
        /// </summary>
        private AbstractIntervalAction StartLineAnimations(ReelEngine engine, IReelsLinesObject renderer, AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels, IReelAnimationActivator wildActivator = null, bool isSpecialWildIconBehavior = false)
        {
            float maxAnimationDuration = 0;
            // One blink action is reused for every blink step in this plan, sometimes wrapped in a
            // TimedAction.
            var blinkAction = RegularWildActionPlans.Line.Blink(renderer, blinkDuration, blinkIterations);
            var actions = new List<AbstractIntervalAction>();
            if (animationData[0].LinesBatch.Count > 0)
            {
                actions.Add(RegularWildActionPlans.Line.AddLinesToDraw(renderer, animationData[0].LinesBatch));

                if (wildActivator != null && animationData[0].Wilds.Count > 0)
                {
                
                    // The blink is timed by the first wild icon's animation duration. This is read
                    // while the plan is built, before any wild has started.
                    IconIndex firstWildIndex = animationData[0].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                    if (firstWildIndex != null) 
                    {
                        maxAnimationDuration = wildActivator.AnimationDuration(new ReelActivatorParameters(firstWildIndex.Reel, firstWildIndex.Line, firstWildIndex.DrawableIndex, ReelsEngine.WildActivator.CycleAnimation));
                    }
                

                    // Starts the looping animation on every icon of the first item that lies in a
                    // column listed in Wilds.
                    actions.Add(new FuncAction(
                        () =>
                        {
                            for (int i = 0; i < animationData[0].Wilds.Count; i++)
                            {
                                int wild = animationData[0].Wilds[i];//Все уникальные колонки в которых есть специальные дикие
                                var filtered = animationData[0].IconsBatch.FindAll(p => p.Reel == wild);//Все колонки, соответствующие данному неуникальному индексу
                                foreach (var item in filtered)
                                {
                                    wildActivator.Start(new ReelActivatorParameters(item.Reel, item.Line, item.DrawableIndex, ReelsEngine.WildActivator.CycleAnimation));
                                }
                            }
                        }, true));
                }
                // When no wild duration was found, the blink runs at its own length.
                actions.Add(maxAnimationDuration > 0 ? new TimedAction(blinkAction, maxAnimationDuration) : blinkAction);
            }

            // Each later item is handled against the one before it.
            for (int i = 1; i < animationData.Count; i++)
            {
                maxAnimationDuration = 0;
                // With the two ExceptWith calls, uniqueIconsToStop ends up as the previous icons
                // missing from this item. sameIconsInARow keeps every icon of this item, since
                // nothing left in the first set is in it.
                HashSet<IconIndex> uniqueIconsToStop = new HashSet<IconIndex>(animationData[i - 1].IconsBatch); //Иконки, у которых нужно отключить анимацию (set предыдущей набора)
                HashSet<IconIndex> sameIconsInARow = new HashSet<IconIndex>(animationData[i].IconsBatch); //Иконки, у которых анимация будет одинаковая(без отключения)

                uniqueIconsToStop.ExceptWith(sameIconsInARow);
                sameIconsInARow.ExceptWith(uniqueIconsToStop);

                foreach (var iconIndex in uniqueIconsToStop)//Если отсутствуют одинаковые иконки в данном и предыдущем наборах, без диких
                {
                    int drawableIndex = iconIndex.DrawableIndex;
                    // Only wild ids are switched here; the wild enumerator resolves the wild's own
                    // index and position from viewReels.
                    if (wildIcons.Contains(drawableIndex))
                    {
                        var reel = iconIndex.Reel;
                        var line = iconIndex.Line;
                        var wildIndex = wildEnumerator.GetIconIndex(iconIndex.DrawableIndex, reel, line, viewReels);
                        var wildPosition = wildEnumerator.GetIconPosition(iconIndex.DrawableIndex, reel, line, viewReels);
                        actions.Add(new FuncAction(() =>
                        {
                            wildActivator.Stop(new ReelActivatorParameters(reel, wildPosition, wildIndex, ReelsEngine.WildActivator.CycleAnimation));
                        }, true));
                    }
                }

                foreach (var iconIndex in sameIconsInARow)//Если есть одинаковые иконки в данном и предыдущем наборах, без диких
                {
                    int drawableIndex = iconIndex.DrawableIndex;
                    if (wildIcons.Contains(drawableIndex))
                    {
                        var reel = iconIndex.Reel;
                        var line = iconIndex.Line;
                        var wildIndex = wildEnumerator.GetIconIndex(iconIndex.DrawableIndex, reel, line, viewReels);
                        var wildPosition = wildEnumerator.GetIconPosition(iconIndex.DrawableIndex, reel, line, viewReels);
                        actions.Add(new FuncAction(() =>
                        {
                            wildActivator.Start(new ReelActivatorParameters(reel, wildPosition, wildIndex, ReelsEngine.WildActivator.CycleAnimation));
                        }, true));
                    }
                }

                // Any sticky wilds left from the previous item are removed before this item's
                // icons are animated.
                actions.Add(_americanEagleWildComponent.RemoveStickyWild());
                foreach (var index in animationData[i].IconsBatch)
                {
                    if (index.IsAnimated) //blinking
                    {
                        // The icon's scene object is looked up by id only, with reel 0 passed. The
                        // length of the named animation sets the blink duration.
                        SceneObject icon = engine.IconModel.Icon(0,index.DrawableIndex,true);
                        if(icon != null)
                        {
                            AbstractIntervalAction iconAnimation;
                            if(icon.Actions.TryGetValue(animation, out iconAnimation))
                            {
                                if(iconAnimation.Duration > maxAnimationDuration)
                                {
                                    maxAnimationDuration = iconAnimation.Duration;
                                }
                            }
                        }

                        if (animationData[i].Wilds.Count > 0 && wildActivator != null)
                        {
                            IconIndex firstWildIndex = animationData[i].IconsBatch.FindAll(p => wildIcons.Contains(p.DrawableIndex)).FirstOrDefault();
                            // When the item has wild columns, the wild activator's duration
                            // replaces the value found from the scene object.
                            if (firstWildIndex != null) { maxAnimationDuration =wildActivator.AnimationDuration(new ReelActivatorParameters(index.Reel, firstWildIndex.Line, firstWildIndex.DrawableIndex, ReelsEngine.WildActivator.CycleAnimation)); }
                        }
                        actions.Add(RegularWildActionPlans.Line.StartAnimationOnIcon(this.engine, index.Reel, index.Line, FastString.Make("repeated")));

                        // Reel-specific icons also get a sticky wild, drawn with the id that
                        // GetWildIconIndex maps them to.
                        if (AmericanEagleConstants.ReplacingIconReels[index.Reel].Contains(index.DrawableIndex))
                        {
                            actions.Add(_americanEagleWildComponent.SetStickyWild(index.Reel, index.Line,
                                GetWildIconIndex(index.DrawableIndex), FastString.Make("repeated")));
                        }
                    }
                    else if (wildActivator != null)
                    {
                        maxAnimationDuration = wildActivator.AnimationDuration(new ReelActivatorParameters(index.Reel, index.Line, index.DrawableIndex, ReelsEngine.WildActivator.CycleAnimation));
                    }
                }

                // Lines are drawn after the icon animations start, and the blink then runs for the
                // longest duration found.
                actions.Add(RegularWildActionPlans.Line.AddLinesToDraw(renderer, animationData[i].LinesBatch));
                actions.Add(maxAnimationDuration > 0 ? new TimedAction(blinkAction, maxAnimationDuration) : blinkAction);

                // Stops every icon's repeated animation and its sticky-wild animation before the
                // lines are cleared for the next item.
                foreach (var index in animationData[i].IconsBatch)
                {
                    actions.Add(RegularWildActionPlans.Line.StopAnimationOnIcon(engine, index.Reel, index.Line, "repeated"));

                    if (AmericanEagleConstants.ReplacingIconReels[index.Reel].Contains(index.DrawableIndex))
                    {

                        actions.Add(_americanEagleWildComponent.StopStickyWildAnimation(index.Reel, index.Line, GetWildIconIndex(index.DrawableIndex), FastString.Make("repeated")));

                    }
                }
                actions.Add(RegularWildActionPlans.Line.ClearLines(renderer));
            }

            // Used by the free-spin and auto-spin bodies, whose single item has no lines and so
            // skips both blocks above.
            if (isSpecialWildIconBehavior)//для фриспинов и автоспинов
            {
                float maxBlinkDuration = 0f;
                actions.Add(_americanEagleWildComponent.RemoveStickyWild());

          
                var startList = new List<AbstractIntervalAction>();
                // Only animated icons from reel-specific ids are started. Their scene-object
                // animation lengths set the blink time.
                foreach (var index in animationData[0].IconsBatch)
                {
                    if (index.IsAnimated) //blinking
                    {
                        SceneObject icon = engine.IconModel.Icon(0, index.DrawableIndex, true);
                        if (icon != null)
                        {
                            AbstractIntervalAction iconAnimation;
                            if (icon.Actions.TryGetValue(animation, out iconAnimation))
                            {
                                if (iconAnimation.Duration > maxBlinkDuration)
                                {
                                    maxBlinkDuration = iconAnimation.Duration;
                                }
                            }
                        }

                        if (AmericanEagleConstants.ReplacingIconReels[index.Reel].Contains(index.DrawableIndex))
                        {
                            startList.Add(RegularWildActionPlans.Line.StartAnimationOnIcon(this.engine, index.Reel, index.Line, FastString.Make("repeated")));
                            startList.Add(_americanEagleWildComponent.SetStickyWild(index.Reel, index.Line,
                            GetWildIconIndex(index.DrawableIndex), FastString.Make("repeated")));
                        }
                    }
                }
                // When no such icon exists, no start, blink or stop steps are added.
                if (startList.Count > 0)
                {
                    actions.Add(new ParallelAction(startList));
                    actions.Add(new TimedAction(blinkAction, maxBlinkDuration));
                }

                //Stop
                var stopList = new List<AbstractIntervalAction>();
                // The stop pass uses the same reel-specific test as the start pass, so it ends
                // every sticky animation started above.
                foreach (var index in animationData[0].IconsBatch)
                {
                    if (AmericanEagleConstants.ReplacingIconReels[index.Reel].Contains(index.DrawableIndex))
                    {
                        stopList.Add(RegularWildActionPlans.Line.StopAnimationOnIcon(engine, index.Reel, index.Line, "repeated"));
                        stopList.Add(_americanEagleWildComponent.StopStickyWildAnimation(index.Reel, index.Line, GetWildIconIndex(index.DrawableIndex), FastString.Make("repeated")));

                    }
                }
                if (stopList.Count > 0)
                {
                    actions.Add(new ParallelAction(stopList));
                }
            }

            // An empty plan becomes EmptyAction.
            if (actions.Count > 0)
            {
                return new SequenceAction(actions);
            }
            return new EmptyAction();

        }

        /// <summary>
        /// Maps icon ids 11 to 13 to 17 and ids 14 to 16 to 18; any other id is returned as is. The
        /// result is the id used for the sticky wild.
        /// </summary>
        int GetWildIconIndex(int iconIndex)
        {
            switch (iconIndex)
            {
                default:
                    {
                        return iconIndex;
                    }
                case 11:
                case 12:
                case 13:
                    {
                        return 17;
                    }
                case 14:
                case 15:
                case 16:
                    {
                        return 18;
                    }
            }
        }

        /// <summary>
        /// Anticipation icons 2 and 9 become the first and second entries of ReplacingIconReels for
        /// the given reel; any other id is unchanged. Configuring icon 9 therefore needs at least
        /// two entries for every anticipated reel.
        /// </summary>
        int GetAnticipationIcon(int reel, int anticipationIcon)
        {
            switch (anticipationIcon)
            {
                default:
                    {
                        return anticipationIcon;
                    }
                case 2:
                    {
                        return AmericanEagleConstants.ReplacingIconReels[reel][0];
                    }
                case 9:
                    {
                        return AmericanEagleConstants.ReplacingIconReels[reel][1];
                    }
            }
        }

        /// <summary>
        /// Waits for the given reel to stop, then plays the acceleration sound. It then changes the
        /// velocity of every later reel over AcceleratedDuration. With 5 reels and reel 1, reels 2,
        /// 3 and 4 are sped up.
        /// </summary>
        private List<AbstractIntervalAction> GetAnticipationAcceleration(int closureReel, IReelSoundModel sounds, IAnticipationConfig config, Vector2D velocity)
        {
            return new List<AbstractIntervalAction>
                {
                    Spin.WaitForStopReel(engine, closureReel),
                    Sounds.Play(sounds.GetReelAccelerationSound()),
                    new FuncAction(() =>
                    {
                        for (int nextClosureReel = closureReel + 1; nextClosureReel < engine.ReelConfig.ReelCount; nextClosureReel++)
                        {
                            engine.ChangeVelocity(nextClosureReel, velocity, config.AcceleratedDuration);
                        }
                    },false)
                };
        }

        /// <summary>
        /// True when any win has a nonzero LineIndex, that is a real pay line; false for an empty
        /// list or for zero-index wins only.
        /// </summary>
        private bool IsWinLines(List<Line> winLines)
        {
            var value = false;
            for (int i = 0; i < winLines.Count; i++)
            {
                if (winLines[i].LineIndex != 0)
                {
                    value = true;
                    break;
                }
            }
            return value;
        }

        /// <summary>
        /// Adds the per-anticipator minimum hit count that AnticipationSpinStop uses to decide
        /// acceleration.
        /// </summary>
        private interface IAnticipationConfigExtension : IAnticipationConfig
        {
            int[] MinIconsForAnticipation { get; }
        }

        /// <summary>
        /// Forwards every IAnticipationConfig member to the wrapped config and adds
        /// MinIconsForAnticipation.
        /// </summary>
        private class AnticipationConfigExtension : IAnticipationConfigExtension
        {
            private IAnticipationConfig _wrappedConfig;
            private int[] _minIconsForAnticipation;

            public AnticipationConfigExtension(IAnticipationConfig wrappedConfig)
            {
                _wrappedConfig = wrappedConfig;
                // Sized from MinIconsForWin, while AnticipationSpinStop indexes it by
                // AnticipationIcons position. So MinIconsForWin needs at least as many entries as
                // AnticipationIcons.
                _minIconsForAnticipation = new int[_wrappedConfig.MinIconsForWin.Length];
                for (int i = 0; i < _minIconsForAnticipation.Length; i++)
                {
                    _minIconsForAnticipation[i] = 1;
                }
            }

            /// <summary>
            /// The properties below read through to the wrapped config on each access, so later
            /// changes to it show through.
            /// </summary>
            public int AnticipatedSpinSpeed
            {
                get { return _wrappedConfig.AnticipatedSpinSpeed; }
            }

            public int AcceleratedDuration
            {
                get { return _wrappedConfig.AcceleratedDuration; }
            }

            public int[][] AnticipationReels
            {
                get { return _wrappedConfig.AnticipationReels; }
            }

            public int[] AnticipationIcons
            {
                get { return _wrappedConfig.AnticipationIcons; }
            }

            public int[][] AdditionalAnticipationIcons
            {
                get{ return _wrappedConfig.AdditionalAnticipationIcons;}
            }

            public int[] MinIconsForWin
            {
                get { return _wrappedConfig.MinIconsForWin; }
            }

            public int ContinueDurationAnticipating
            {
                get { return _wrappedConfig.ContinueDurationAnticipating; }
            }

            public int ContinueDurationNotAnticipating
            {
                get { return _wrappedConfig.ContinueDurationNotAnticipating; }
            }

            /// <summary>
            /// Filled with 1 by the constructor, so the first counted icon of an anticipator is
            /// enough to start acceleration.
            /// </summary>
            public int[] MinIconsForAnticipation
            {
                get { return _minIconsForAnticipation; }
            }

        }

    }

}
