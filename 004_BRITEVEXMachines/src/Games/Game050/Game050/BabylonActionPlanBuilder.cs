/*
 * Builds the timed action plans for a five-reel slot game: reel stops with anticipation and reel
 * acceleration, free-spin and scatter win animations, expanding wilds and the sounds that go with
 * them. AnticipationSpinStop runs first for a spin. It clears the per-reel _expandedWilds slots
 * and may store there the delay of a wild expansion it starts on reel 0. CollectWildsActions,
 * called by both win builders, later reads those slots to decide whether a wild needs a fresh
 * expansion or only has to wait out the one already running. StartLineSound and
 * ProcessSingleLinesSound build the sound timeline that runs beside the line animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using static ReelsEngine.BaseGame.ActionPlans.Line;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using static ReelsEngine.BaseGame.ActionPlans.Sounds;
using static ReelsEngine.BaseGame.ActionPlans.Spin;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Expanding_wilds;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;
using BRITEVEX.Machines.Slots.Components.Infra;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game331
{
	/// <summary>
	/// Adds to the base expanding-wild builder the cross-plan memory of wild expansions started
	/// during the reel stop, plus the free-spin state checks that change how reel 0 behaves.
	/// </summary>
	internal class BabylonActionPlanBuilder : ExpandingWildsActionPlanBuilder
	{
		/// <summary>
		/// Read for IsFreespins and IsRegularFreespins. These decide whether reel 0 gets a short
		/// stop delay, whether its wild expands during the stop, and whether it is skipped when
		/// wild start actions are collected.
		/// </summary>
		private readonly SlotStateProvider _slotState;
	    
        /// <summary>
        /// One slot per reel index 0–4. A slot holds the delay action of a wild expansion started
        /// during the stop plan, or null when none was started for that reel.
        /// </summary>
        private readonly List<AbstractIntervalAction> _expandedWilds = new List<AbstractIntervalAction>(5);

	    /// <summary>
	    /// Played when the reel-0 wild starts anticipation on the next reel.
	    /// </summary>
	    private readonly BaseSoundSceneObject _accelerationSound;
	    /// <summary>
	    /// Used in place of the icon's own sound when a single-line item consists only of wild
	    /// icons.
	    /// </summary>
	    private readonly BaseSoundSceneObject _specialWildSound;

	    public BabylonActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer,
            FastString animationName, IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, 
            List<int> scatterIcons, IWildEnumerator wildEnumerator, SceneObject sounds, SlotStateProvider slotState) :
            base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, 
            featureActivator, wildIcons, scatterIcons, wildEnumerator)
	    {
	        // A capacity of 5 creates no elements, so five nulls are added here. The index writes
	        // in AnticipationSpinStop and the index reads in CollectWildsActions need existing
	        // entries, and a reel number above 4 would throw.
	        for (int i = 0; i < 5; i++)
	        {
	            _expandedWilds.Add(null);
	        }

	        _slotState = slotState;

	        // Takes the first component of the child with id "accelerator". The cast throws
	        // InvalidCastException if that component is not a BaseSoundSceneObject.
	        _accelerationSound = (BaseSoundSceneObject)sounds.FindById<SceneObject>("accelerator").Components.All[0];
	        // The child is named after the second wild icon id, so WildIcons needs at least two
	        // entries. For an id of 7 the lookup would be "icon_7".
	        _specialWildSound = (BaseSoundSceneObject)sounds
                                    .FindById<SceneObject>(string.Format("icon_{0}", WildIcons[1])).Components.All[0];

	    }

	    /// <summary>
	    /// The anticipation stop sequence runs first, then the start-spin sound fades out, so the
	    /// spin loop sound lasts until every reel has stopped.
	    /// </summary>
	    public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig,
	        IReelSoundModel sounds)
	    {
	        var actions = new List<AbstractIntervalAction>
	        {
	            AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds),
	            Sounds.FadeStop(sounds.GetStartSpinSound())
	        };
	        return new SequenceAction(actions);
	    }


	    /// <summary>
	    /// With no winning lines, the plan is only the configured no-win pause. Otherwise it
	    /// collects the paying lines and the wilds into one animation item.
	    /// </summary>
	    public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
	    {
	        if (winLines.Count == 0)
	            return Delay(config.NoWinDelay);

	        var animationData = new AnimationLinesData();
            var linesDataItem = new AnimationLinesDataItem();
	        // Line index 0 marks a non-paying (scatter) result and is skipped. The other indexes
	        // are one-based, so LineIndex 3 maps to lineModel.GetLine(2).
	        foreach (var line in winLines.Where(line => line.LineIndex != 0))
	        {
                linesDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
	        }
	        animationData.Add(linesDataItem);

	        var normalWilds = new List<AbstractIntervalAction>();
	        var expandedWilds = new List<AbstractIntervalAction>();

	            // Fills the first item's wild reels and icons. It also fills the two lists: wild
	            // expansion starts into normalWilds and wild stops into expandedWilds.
	            CollectWildsActions(viewReels, winLines, animationData[0].Wilds, normalWilds, expandedWilds, linesDataItem);

	            // The order is: wild expansions play together, the win sound starts, the line
	            // animations run, then every wild is stopped and the win sound ends.
	            var res = new List<AbstractIntervalAction>
	            {
	                new ParallelAction(normalWilds),
	                Play(sounds.GetWinSound()),
	                StartLineAnimations(lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels),
	                new ParallelAction(expandedWilds),
	                Stop(sounds.GetWinSound())
	            };
	        return new SeriesAction(res);
	           
        }

        /// <summary>
        /// For each reel and each wild icon, only the first occurrence on that reel is found by
        /// IndexOf. When the enumerator's wild size equals the reel height, the reel in viewReels
        /// is overwritten with that wild, so callers that read viewReels afterwards see expanded
        /// reels. A reel holding two different wild icons is added to wildsList twice.
        /// </summary>
        protected override void CollectWildsActions(List<List<int>> viewReels, List<Line> winLines, List<int> wildsList,
            List<AbstractIntervalAction> startWilds, List<AbstractIntervalAction> stopWilds, AnimationLinesDataItem item)
        {
            var dispatchedWilds = new List<ExpandingWildBundle>();
            for (int i = 0; i < viewReels.Count; i++)
            {
                var reel = viewReels[i];
                foreach (var iconIndex in WildIcons)
                {
                    var iconIndexOnReel = reel.IndexOf(iconIndex);
                    if (iconIndexOnReel != -1)
                    {
                        var iconIndexInList = WildEnumerator.GetIconIndex(iconIndex, i, iconIndexOnReel, viewReels);
                        var iconPosition = WildEnumerator.GetIconPosition(iconIndex, i, iconIndexOnReel, viewReels);

                        // Full-height wild: every row of this reel becomes the wild icon, so later
                        // lookups on this reel return the wild id.
                        if (WildEnumerator.WildSize == reel.Count)
                        {
                            for (int j = 0; j < reel.Count; j++)
                            {
                                reel[j] = iconIndex;
                            }
                        }
                        wildsList.Add(i);

                        if (WildIcons.Any(w => w == iconIndex))
                        {
                            var activatorParameters = new ReelActivatorParameters(i, iconPosition, iconIndexInList, iconIndexOnReel);
                            // The bundle keeps the parameters, the expansion duration and the
                            // start action so the second pass can line the wild up with others and
                            // with any expansion already running. The matching stop is queued at
                            // once.
                            dispatchedWilds.Add(new ExpandingWildBundle
                            {
                                ActivatorParameters = activatorParameters,
                                Duration = wildActivator.AnimationDuration(activatorParameters),
                                Action = new FuncAction(() => wildActivator.Start(activatorParameters))
                            });
                            stopWilds.Add(new FuncAction(() => wildActivator.Stop(activatorParameters)));
                        }

                        // Marks the wild as animated in the item so the line animation and the
                        // line sound treat it as part of the win.
                        item.IconsBatch.Add(new IconIndex(i, iconPosition, iconIndexInList, true));
                    }
                }

            }
            if (dispatchedWilds.Any())
            {
                // Each wild's start series is padded by (longest duration − its own duration), so
                // all of them finish together. With durations 1.2 and 0.8, the 0.8 one gets an
                // extra 0.4 delay.
                var maxAnimationDuration = dispatchedWilds.Max(a => a.Duration);
                foreach (var act in dispatchedWilds)
                {
                    // During regular free spins no start series is built for reel 0, though its
                    // stop action was already queued above.
                    if (act.ActivatorParameters.ReelNumber != 0 || !_slotState.IsRegularFreespins)
                    {
                        var previousAction = _expandedWilds[act.ActivatorParameters.ReelNumber];
                        var delay = (AbstractIntervalAction)new EmptyAction();
                        // Null means no expansion began during the stop plan for this reel. The
                        // expansion is started here and followed by 95% of its duration before
                        // cycling begins.
                        if (previousAction == null)
                        {
                            delay = new SeriesAction(act.Action, Delay(act.Duration*0.95f));
                        }
                        else
                        {
                            // An expansion already runs from the stop plan, so only its remaining
                            // time is waited. With duration 2 and elapsed 1.5 the delay is 0.5,
                            // and a gap under 0.00001 is treated as finished.
                            var durationDiff = Math.Abs(previousAction.Duration - previousAction.ElapsedTime);
                            if (durationDiff > 0.00001f)
                            {
                                delay = Delay(durationDiff);
                            }
                        }

                        var delayDuration = maxAnimationDuration - act.Duration;
                        var tmpAct = act;
                        // After the expansion or the wait, the wild is restarted with
                        // WildActivator.CycleAnimation as its last parameter. The padding delay
                        // then keeps the series as long as the longest wild.
                        var seriesAction = new SeriesAction(delay,
                            new FuncAction(() =>
                                wildActivator.Start(new ReelActivatorParameters(tmpAct.ActivatorParameters.ReelNumber,
                                    tmpAct.ActivatorParameters.IconPosition, tmpAct.ActivatorParameters.IconIndex,
                                    WildActivator.CycleAnimation))), Delay(delayDuration));
                        startWilds.Add(seriesAction);
                    }
                }
            }
        }

        /// <summary>
        /// Builds two animation items: item 0 holds the paying lines and wilds, item 1 holds the
        /// scatter positions. The start-spin sound is stopped explicitly only when there are no
        /// paying lines.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig,
            IReelSoundModel sounds)
	    {
	        var animationData = new AnimationLinesData();

	        var linesDataItem = new AnimationLinesDataItem();
	        foreach (var line in winLines.Where(line => line.LineIndex != 0))
	        {
                linesDataItem.LinesBatch.Add(lineModel.GetLine(line.LineIndex-1));
	        }

	        var needStopStartSpinSound = linesDataItem.LinesBatch.Count == 0;
	        animationData.Add(linesDataItem);

	        List<int> scatterNumbers = null;

	        // Positions are flattened row by row, so reel = index % reelCount and row = index /
	        // reelCount. With 5 reels, index 12 is reel 2, row 2. This check runs before
	        // CollectWildsActions, which may overwrite whole reels with wilds.
	        var scatterLine = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes[0] % reelCount][p.IconsIndexes[0] / reelCount]));
	        if (scatterLine != null && scatterLine.IconsIndexes != null)
	        {
	            scatterNumbers = scatterLine.IconsIndexes;
	        }

	        var normalWilds = new List<AbstractIntervalAction>();
	        var expandingWilds = new List<AbstractIntervalAction>();

	            CollectWildsActions(viewReels, winLines, animationData[0].Wilds, normalWilds, expandingWilds, linesDataItem);

	            // A fresh item for the scatter. Each scatter position gets a yellow symbol-bound
	            // line and an animated icon, and the icon id is read from viewReels after any wild
	            // overwrite.
	            linesDataItem = new AnimationLinesDataItem();

	            if (scatterNumbers != null)
	            {
	                foreach (var stopNumber in scatterNumbers)
	                {
                        linesDataItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(stopNumber).Line));
	                    int reel = stopNumber % reelCount;
	                    int row = stopNumber / reelCount;
	                    int drawableIndex = viewReels[reel][row];
	                    linesDataItem.IconsBatch.Add(new IconIndex(reel, row, drawableIndex, true));
	                }
	            }
	            // The item is added even when there is no scatter, so animationData always has two
	            // items here.
	            animationData.Add(linesDataItem);

	            // The order is: wild expansions, the optional start-spin sound stop, the line
	            // animations with their sounds in parallel, the wild stops, then the anticipator
	            // animations are stopped.
	            var res = new List<AbstractIntervalAction>
	            {
	                new ParallelAction(normalWilds)
	            };

	            if (needStopStartSpinSound)
	            {
	                res.Add(Sounds.Stop(sounds.GetStartSpinSound()));
	            }

                res.Add(new ParallelAction(StartLineAnimations(lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels),
                        StartLineSound(animationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, WildEnumerator, viewReels)));

	            res.Add(new ParallelAction(expandingWilds));
	            res.Add(BuildStopAnticipatorAnimations(anticipatorConfig));

	            return new SeriesAction(res);

        }

        /// <summary>
        /// Builds one sequence that stops every reel in turn. For each anticipation icon it tracks
        /// how many of its reels have stopped (affectedIcons), how many of those showed the icon
        /// (anticipationApplicated), and whether a win has become impossible (endApplicated).
        /// Acceleration steps are inserted right after a reel's stop call, while the other per-reel
        /// steps are appended in order.
        /// </summary>
        private AbstractIntervalAction AnticipationSpinStop(ReelEngine engine, List<List<int>> viewReels,
            IAnticipationConfig config, ISpinConfig spinConfig, IReelAnimationActivator anticipatorActivators,
            IReelSoundModel sounds)
        
        {
	            var affectedIcons = new int[config.AnticipationIcons.Length];
	            var anticipationApplicated = new int[config.AnticipationIcons.Length];
	            var endApplicated = new bool[config.AnticipationIcons.Length];

	            var actions = new List<AbstractIntervalAction>();
	            var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);

	            // A first wild icon on reel 0 counts as a hit for the first anticipator, whether
	            // or not the reel shows that anticipator's icon.
	            var isFirstWild = viewReels[0].Contains(WildIcons[0]);
	            // Clears expansion state from the previous spin, so CollectWildsActions sees only
	            // expansions started by this stop.
	            for (var i = 0; i < 5; i++)
	            {
	                _expandedWilds[i] = null;
	            }

	            // Runs on each reel direction change. It plays that reel's stop sound and, with a
	            // reel-0 wild or during free spins, stops the anticipator animation on that reel.
	            var playstop = new Action<int>(reel =>
	            {
	                var r = sounds.GetStopReelSound(reel);
	                if (r != null)
	                    r.Play();

	                if (isFirstWild || _slotState.IsFreespins)
	                {
	                    anticipatorActivators.Stop(new ReelActivatorParameters(reel, 0, 0, 0));
	                }
	            });

	            actions.Add(new FuncAction(delegate { engine.ReelDirectionChange += playstop; }));

	            for (var i = 0; i < viewReels.Count; i++)
	            {
	                var closureReel = i;
	                // Remembers the slot of this reel's delay so it can be replaced with the
	                // longer anticipating delay once enough icons have landed.
	                var stopIndex = actions.Count;
	                // During regular free spins, reel 0 waits only 10 before stopping instead of
	                // the normal stop delay.
	                var needPreSpin = closureReel == 0 && _slotState.IsRegularFreespins;
	                actions.Add(needPreSpin
	                    ? Delay(10)
	                    : Delay(spinConfig.SpinStopDelay));
	                actions.Add(new FuncAction(delegate { engine.Stop(closureReel, viewReels[closureReel]); }));

	                // Steps inserted here run after this reel's stop call but before anything
	                // appended later for this reel.
	                var accelerationIndex = actions.Count;

	                for (var anticipatorNum = 0; anticipatorNum < config.AnticipationIcons.Length; anticipatorNum++)
	                {
	                    var isFirstWild1 = anticipatorNum == 0 && isFirstWild;

	                    if (endApplicated[anticipatorNum]
	                        || Array.IndexOf(config.AnticipationReels[anticipatorNum], i) == -1)
	                        continue;

	                    var closureAnticipator = anticipatorNum;

	                    affectedIcons[closureAnticipator]++;

	                    // Once hits before this reel reach MinIconsForWin − 1, this reel's stop
	                    // waits ContinueDurationAnticipating. With a minimum of 3, a third reel in
	                    // the set is held longer after two hits.
	                    if (anticipationApplicated[closureAnticipator]
	                        >= config.MinIconsForWin[closureAnticipator] - 1)
	                    {
	                        actions[stopIndex] = Delay(config.ContinueDurationAnticipating);
	                    }

	                    if (viewReels[closureReel].Contains(config.AnticipationIcons[anticipatorNum]) || isFirstWild1)
	                    {
	                        var iconIndex = config.AnticipationIcons[anticipatorNum];

	                        anticipationApplicated[closureAnticipator]++;

	                        if (isFirstWild1)
	                        {
	                            // Outside free spins, once reel 0 stops and 300 more pass, the
	                            // wild's icon sound is stopped and its expansion starts. The
	                            // expansion delay is stored in _expandedWilds, so
	                            // CollectWildsActions waits only the remainder, and the wild then
	                            // cycles. FirstOrDefault gives 0 when no wild is on the reel,
	                            // which skips the expansion steps.
	                            if (!_slotState.IsFreespins)
	                            {
	                                var waitAccelerated = new List<AbstractIntervalAction>
	                                {
	                                    WaitForStopReel(engine, closureReel),
	                                    Delay(300)
	                                };

	                                var wildReel = viewReels[closureReel];
	                                var wild = wildReel.FirstOrDefault(i1 => WildIcons.Any(w => w == i1));
	                                int iconPosition = wildReel.IndexOf(wild);
	                                var activatorParameters = new ReelActivatorParameters(closureReel, iconPosition, wild, iconPosition);

	                                if (wild != 0)
	                                {
	                                    var delay = Delay(wildActivator.AnimationDuration(activatorParameters) * 0.95f);
	                                    waitAccelerated.Add(new FuncAction(delegate
	                                    {
	                                        var sound = engine.IconModel.GetIconSound(wild);
	                                        if (sound != null) sound.Stop();

	                                        wildActivator.Start(activatorParameters);
	                                        _expandedWilds[closureReel] = delay;
	                                    }, false));
	                                    waitAccelerated.Add(delay);
	                                    waitAccelerated.Add(new FuncAction(delegate
	                                    {
	                                        wildActivator.Start(new ReelActivatorParameters(activatorParameters.ReelNumber,
	                                            activatorParameters.IconPosition, activatorParameters.IconIndex,
	                                            WildActivator.CycleAnimation));
	                                    }, false));
	                                }
	                                actions.Insert(accelerationIndex, new SequenceAction(waitAccelerated));
	                            }
	                        }
	                        else if (anticipationApplicated[closureAnticipator] == (config.MinIconsForWin[closureAnticipator] - 1)) //win
	                        {
	                            var startAcceleration = new List<AbstractIntervalAction>();
                                startAcceleration.Add(WaitForStopReel(engine, closureReel));
	                            startAcceleration.Add(Play(sounds.GetReelAccelerationSound()));
	                            startAcceleration.Add(new FuncAction(
	                                                    () => {
                                                            for (var i1 = closureReel + 1; i1 < engine.ReelConfig.ReelCount; i1++)
                                                            {
                                                                engine.ChangeVelocity(i1, velocity, (float)config.AcceleratedDuration);
                                                            }
                                                        }, false));
                                actions.Insert(accelerationIndex, new SequenceAction(startAcceleration));
	                        }
	                        else
	                        {
	                            actions.Add(WaitForStopReel(engine, closureReel));
	                        }

	                        // Row of the anticipation icon on this reel. For the reel-0 wild case
	                        // it is 0.
	                        var iconPosition1 = isFirstWild1 ? 0 : viewReels[closureReel].FindIndex(x => x == iconIndex);

	                        if (isFirstWild1)
	                        {
	                            // The reel-0 wild starts anticipation on the next reel and speeds
	                            // up only that reel. On the last reel there is no next reel, so
	                            // nothing is added.
	                            if (closureReel < engine.ReelConfig.ReelCount - 1)
	                            {
	                                var newReel = closureReel + 1;
	                                actions.Add(new ParallelAction(new FuncAction(
	                                    () =>
	                                    {
	                                        _accelerationSound.Play();
	                                        anticipatorActivators.Start(new ReelActivatorParameters(newReel,
	                                            iconPosition1, iconIndex, closureAnticipator));
	                                    }, false),
	                                Sounds.Play(sounds.GetAnticipatorSound(newReel, closureAnticipator)))
	                            );
	                                actions.Add(new FuncAction(
	                                                () => engine.ChangeVelocity(closureReel + 1, velocity, (float)config.AcceleratedDuration)
	                                               )
	                                            ); 
	                            }
	                        }
	                        else
	                        {
	                            actions.Add(new ParallelAction(
	                                new FuncAction(
	                                    () => anticipatorActivators.Start(new ReelActivatorParameters(closureReel, iconPosition1,
	                                        iconIndex, closureAnticipator))),
	                                Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureAnticipator))));
	                        }
	                    }
	                    else if (config.AnticipationReels[anticipatorNum].Length - affectedIcons[anticipatorNum]
	                        + anticipationApplicated[closureAnticipator] < config.MinIconsForWin[closureAnticipator])
	                    {
	                        // Only when anticipation had begun (at least one hit) does it wait for
	                        // the reel, silence the acceleration, and stop the anticipator
	                        // animations and sounds on set reels showing the icon.
	                        if (anticipationApplicated[closureAnticipator] != 0)
	                        {
	                            actions.Add(WaitForStopReel(engine, closureReel));
	                            actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));

	                            var isLose = anticipationApplicated[anticipatorNum] < config.MinIconsForWin[closureAnticipator];
	                            
	                            var affectedReels = ( from r in viewReels.Select((reelIcons, index) => new {Reels = reelIcons, Index = index})
	                                            where r.Reels.Contains(config.AnticipationIcons[anticipatorNum])
                                                select r.Index).ToList();
	                            
	                            actions.Add(new FuncAction(() =>
	                                {
	                                    foreach (var affectedReel in affectedReels.Where(affectedReel => Array.IndexOf(config.AnticipationReels[closureAnticipator], affectedReel) >= 0))
	                                    {
	                                        if (isLose)
	                                        {
	                                            anticipatorActivators.Stop(new ReelActivatorParameters(affectedReel, closureAnticipator, -1, closureAnticipator));
	                                        }
	                                        var sound = sounds.GetAnticipatorSound(affectedReel, closureAnticipator);
	                                        if (sound != null) sound.Stop();
	                                    }
	                                })
	                            );
	                        }
	                        // No further reels are processed for this anticipation icon.
	                        endApplicated[anticipatorNum] = true;
	                    }
	                }
	            }

	            // After the last reel stops, a one-shot ReelStoped handler removes itself and
	            // playstop. It is declared null first so the lambda can refer to itself when
	            // unsubscribing.
	            actions.Add(WaitForStopReel(engine, engine.ReelConfig.ReelCount - 1));
	            actions.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));
	            actions.Add(new FuncAction(delegate
	            {
	                Action<int> stop = null;
	                stop = _ =>
	                {
	                    engine.ReelStoped -= stop;
	                    engine.ReelDirectionChange -= playstop;
	                };
	                engine.ReelStoped += stop;
	            }));

	            return new SequenceAction(actions);
	    }


	    /// <summary>
	    /// Starts with a fade of the start-spin sound. It adds the paying-line sounds only when
	    /// item 0 has lines, then one sound step for each later item.
	    /// </summary>
	    public override AbstractIntervalAction StartLineSound(AnimationLinesData animationData, FastString animation,
	        float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons,
	        IWildEnumerator wildEnumerator, List<List<int>> viewReels)
	    {
	        var actions = new List<AbstractIntervalAction>() {Sounds.FadeStop(sounds.GetStartSpinSound())};

	        if (animationData[0].LinesBatch.Count != 0)
	        {
	            ProcessWinningLinesSound(actions, animationData[0], blinkDuration, blinkIterations, sounds, wildIcons, wildEnumerator, viewReels);
	            
	        }

	        ProcessSingleLinesSound(actions, animationData, animation, blinkDuration, blinkIterations, wildIcons, wildEnumerator, viewReels);

	        return actions.Count > 0 ? new SeriesAction(actions) : (AbstractIntervalAction) new EmptyAction();
	    }

	    /// <summary>
	    /// For items from index 1 on, it picks one sound and one duration and adds play, wait and
	    /// stop. If every icon is wild, the special wild sound is used. Otherwise the first
	    /// animated non-wild icon sets the sound, and the scan stops there, so the duration covers
	    /// only icons up to that one.
	    /// </summary>
	    public override void ProcessSingleLinesSound(List<AbstractIntervalAction> actions, AnimationLinesData animationData,
            FastString animation, float blinkDuration, int blinkIterations, List<int> wildIcons, IWildEnumerator wildEnumerator, List<List<int>> viewReels)
        {
            var mainWildIcon = wildIcons[1];


            for (var i = 1; i < animationData.Count; i++)
            {
                var animationDuration = 0f;
                var soundIndex = -1;
                var linesDataItem = animationData[i];
                var lineIcons = linesDataItem.IconsBatch;


                if(lineIcons.All(b => wildIcons.Contains(b.DrawableIndex)))
                {
                    soundIndex = mainWildIcon;
                }
                else
                {
                    foreach (var iconIndex in animationData[i].IconsBatch)
                    {
                        if (iconIndex.IsAnimated)
                        {
                            // The duration is the longest named animation among the scanned icons,
                            // read from the reel-0 icon model.
                            var icon = engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
                            AbstractIntervalAction action;
                            if (icon != null && icon.Actions.TryGetValue(animation, out action))
                            {
                                if (action.Duration > animationDuration)
                                {
                                    animationDuration = action.Duration;
                                }
                            }
                            // When the item has wilds, the duration becomes the cycle-animation
                            // duration of the last wild found in the batch, replacing the icon
                            // animation length.
                            if (animationData[i].Wilds.Count > 0)
                            {
                                var wildIconIndex = -1;
                                foreach (var wild in animationData[i].IconsBatch.Where(batchIcon => wildIcons.Any(w => w == batchIcon.DrawableIndex)))
                                {
                                    wildIconIndex = wild.DrawableIndex;
                                }
                                if (wildIconIndex != -1)
                                {
                                    var expandingSize = wildEnumerator.GetIconIndex(wildIconIndex, iconIndex.Reel, iconIndex.Line, viewReels);
                                    if (wildActivator != null)
                                        animationDuration = wildActivator.AnimationDuration(new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, expandingSize, WildActivator.CycleAnimation));
                                }
                            }
                            
                            if (soundIndex == -1 && wildIcons.All(wildIcon => wildIcon != iconIndex.DrawableIndex))
                            {
                                soundIndex = iconIndex.DrawableIndex;
                                break;
                            }
                        }
                    }
                }



                // Without a usable animation duration (≤ 0.0001), it falls back to the length of a
                // blink with the given duration and iterations.
                animationDuration = animationDuration > 0.0001f
                    ? animationDuration
                    : Blink(null, blinkDuration, blinkIterations).Duration;

                // The special wild sound replaces the icon model sound only when the chosen icon
                // is the second wild id.
                var sound = soundIndex == mainWildIcon ? _specialWildSound : engine.IconModel.GetIconSound(soundIndex);

                actions.Add(Sounds.Play(sound));
                actions.Add(Delay(animationDuration));
                actions.Add(Sounds.Stop(sound));
            }

        }

	    /// <summary>
	    /// Pairs a wild's expansion start action with its parameters and duration, so the padding
	    /// pass can compare durations and look up the reel's earlier expansion.
	    /// </summary>
	    private class ExpandingWildBundle
	    {
	        public ReelActivatorParameters ActivatorParameters;
	        public AbstractIntervalAction Action;
	        public float Duration;
	    }
	}
}
