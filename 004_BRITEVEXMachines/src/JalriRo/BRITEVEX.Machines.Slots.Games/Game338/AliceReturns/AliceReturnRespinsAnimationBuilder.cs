/*
 * Plays the Game338 respin round as action plans built from anticipator, glow and sticky wild
 * activators, the Cheshire cat state machine and the Alice icon. Begin and recovery show the cat
 * and start the respins activator, and the start plan releases last round's wilds before the base
 * spin start. The stop plan stops reels one by one with per-reel effects, and the win step turns
 * new sticky symbols into wilds while the cat taps and the cells glow. End and abort reset the
 * cat, the icon, the wilds and the glow. The wild activator's CurrentWildsMap is state shared
 * between the win step, which reads and fills it through ApplyWilds, and AbortRespins, which
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.RespinsSlot;
using BRITEVEX.Machines.Slots.ReelMachine;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using FuncAction = Evtero.Actions.FuncAction;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnRespinsAnimationBuilder : IRespinsAnimationBuilder
    {
        /// <summary>
        /// Used to turn the remaining respin count into the counter step sent to the respins
        /// activator.
        /// </summary>
        private const int MaxRespinsCount = 2;

        /// <summary>
        /// Part of the cat tap duration that passes before the glows start. The rest is waited
        /// after them.
        /// </summary>
        private const float DelayBeforeGlow = 777.0f;

        /// <summary>
        /// Wait after the end-of-respin abort so the cat's last state can play before the plan
        /// continues.
        /// </summary>
        private const float CatEndVoiceDuration = 3000;

        private const string CatAppearStateName = "state0";

        private const string CatObserveStateName = "state1";

        private const string CatTapStateName = "state2";

        private const string CatLastStateName = "state3";

        private readonly ReelEngine _reelEngine;

        private readonly BaseActionPlanBuilder _actionPlanBuilder;

        private readonly MachinesEventAggregator _aggregator;

        private readonly AliceReturnStickyWildActivator _wildActivator;

        private readonly IReelAnimationActivator _respinsActivator;

        private readonly IReelAnimationActivator _glowActivator;

        private readonly SceneObject _cheshireCat, _alice;

        private readonly List<BaseSoundSceneObject> _catWildSounds;

        /// <summary>
        /// Index of the next cat wild sound. It wraps to 0 after the last sound, so with two sounds
        /// it goes 0, 1, 0, and so on.
        /// </summary>
        private int _sndIndex;

        private readonly IReelSoundModel _soundModel;

        public AliceReturnRespinsAnimationBuilder(ReelEngine reelEngine, SceneObject rootScene, BaseActionPlanBuilder actionPlanBuilder, MachinesEventAggregator aggregator, AliceReturnStickyWildActivator wildActivator, IReelAnimationActivator respinsActivator, IReelAnimationActivator glowActivator, SceneObject cheshireCat, List<BaseSoundSceneObject> catWildSounds, IReelSoundModel soundModel)
        {
            _reelEngine = reelEngine;
            _actionPlanBuilder = actionPlanBuilder;
            _aggregator = aggregator;
            _wildActivator = wildActivator;
            _respinsActivator = respinsActivator;
            _glowActivator = glowActivator;
            _cheshireCat = cheshireCat;
            _catWildSounds = catWildSounds;
            _soundModel = soundModel;
            // Looked up once here, so the root scene must contain "alice_icon" when the builder is
            // created.
            _alice = rootScene.FindById<SceneObject>("alice_icon");
        }

        public AbstractIntervalAction BuildRespinRecoveryAnimation(List<List<int>> viewReels, object[] restoredIndexes)
        {
            // The same parameters object drives both Start and the duration wait, so the wait
            // matches the animation being started.
            var parameters = new ReelActivatorParameters(-1);
            return new SeriesAction(
                new FuncAction(() =>
                {
                    _aggregator.DisableBottomPanel.OnNext(Unit.Nothing);
                    _respinsActivator.Start(parameters);
                    // ToggleAliceIcon also starts the glow activator, besides showing the icon.
                    ToggleAliceIcon(true);
                    _wildActivator.RestoreWilds(viewReels, restoredIndexes);
                }),
                BuildCheshireCatAppearAnimation(false),
                new EmptyAction().WithDuration(_respinsActivator.AnimationDuration(parameters))
            );
        }

        /// <summary>
        /// Disables the bottom panel, starts the respins activator with default parameters, plays
        /// the full cat appear animation and then stops the start spin sound.
        /// </summary>
        public AbstractIntervalAction BuildBeginRespinAnimation(ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(
                new FuncAction(() =>
                {
                    _aggregator.DisableBottomPanel.OnNext(Unit.Nothing);
                }),
                new FuncAction(() => _respinsActivator.Start(new ReelActivatorParameters())),
                BuildCheshireCatAppearAnimation(true),
                ActionPlans.Sounds.Stop(sounds.GetStartSpinSound())
                );
        }

        public AbstractIntervalAction BuildRespinCounterAnimation(int count)
        {
            // Converts the remaining count into a step number. With MaxRespinsCount 2, count 2
            // gives step 1 and count 1 gives step 2.
            var parameters = new ReelActivatorParameters(stickyRespinsCounter: MaxRespinsCount - count + 1);
            return new ParallelAction(
                new FuncAction(() => _respinsActivator.Start(parameters)),
                new EmptyAction().WithDuration(_respinsActivator.AnimationDuration(parameters)));
        }

        public AbstractIntervalAction BuildStopRespinPlan(List<List<int>> viewReels, ReelEngine reelEngine, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            // Runs when the plan is built, not when it plays, so the icon replacement and the
            // speed changes below happen before the returned action starts.
            _wildActivator.ReplaceIcons(viewReels, spinConfig);

            // Reel 0 is left out of the speed change, so only reels from index 1 are sped up.
            for (int i = 1; i < viewReels.Count; i++)
                reelEngine.ChangeVelocity(i, new Vector2D(0, (float) config.AnticipatedSpinSpeed), (float) config.AcceleratedDuration);

            // Called by ReelAction for each reel. It stops that reel on its target symbols and
            // subscribes a one-shot handler for the next ReelStoped event.
            var actionFactory = new Action<int>(reel =>
            {
                reelEngine.Stop(reel, viewReels[reel]);
                Action<int> reelStop = null;
                reelStop = r =>
                {
                    _soundModel.GetStopReelSound(r).Play();
                    _respinsActivator.Start(new ReelActivatorParameters(r + 1, 0, 0, 0));
                    sounds.GetReelAccelerationSound().Stop();
                    if (r < reelEngine.ReelConfig.ReelCount - 1)
                        sounds.GetReelAccelerationSound().Play();
                    // The handler removes itself, so each subscription reacts to only one stop
                    // event.
                    reelEngine.ReelStoped -= reelStop;
                };
                reelEngine.ReelStoped += reelStop;
            });

            // Runs after every reel has stopped. It ends the respins activator effect and silences
            // the acceleration sound.
            var actionFacility = new Action(() =>
            {
                _respinsActivator.Stop(new ReelActivatorParameters(0, 0, 0, 0));
                sounds.GetReelAccelerationSound().Stop();
            });

            return new SeriesAction(new List<AbstractIntervalAction>
            {
                ActionPlans.Spin.ReelAction(reelEngine.ReelConfig.ReelCount, config.ContinueDurationAnticipating, actionFactory),
                ActionPlans.Spin.WaitForSlotStop(reelEngine),
                new FuncAction(actionFacility)
            });
        }

        public AbstractIntervalAction BuildRespinWinAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var animations = new List<AbstractIntervalAction>();

            // Finds cells on reels 1 and up whose symbol is a key in RespinStickyMap and is not
            // yet in CurrentWildsMap. This is read at build time, before ApplyWilds below updates
            // the map, so only new sticky cells get a glow.
            for (int reel = 1; reel < viewReels.Count; reel++)
                for (int line = 0; line < viewReels[reel].Count; line++)
                    if (AliceReturnConstants.RespinStickyMap.Any(i => i.Key == viewReels[reel][line]) &&
                            !_wildActivator.CurrentWildsMap.Any(w => w.Item1 == reel && w.Item2 == line))
                    {
                        // Copies of the loop variables, so each glow action keeps its own cell and
                        // not the final loop values.
                        var funcReel = reel;
                        var funcLine = line;
                        animations.Add(new FuncAction(() => _glowActivator.Start(new ReelActivatorParameters(funcReel, funcLine, 0, 0))));
                    }

            return new SequenceAction(
                new FuncAction(() =>
                {
                    // Passing the reel count as the reel parameter shows the respins effect as if
                    // every reel had stopped.
                    _respinsActivator.Start(new ReelActivatorParameters(_reelEngine.ReelConfig.ReelCount, 0, 0, 0));
                    _wildActivator.StopWilds();
                    // The existing wilds are stopped first, then the wilds for the new view are
                    // applied and started again. Sticky icon entities are cleared in between so
                    // they don't stay under the wilds.
                    _wildActivator.ApplyWilds(viewReels);
                    _reelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
                    _aggregator.DisableBottomPanel.OnNext(Unit.Nothing);
                    _wildActivator.StartWilds(viewReels);
                }),
                new FuncAction(() =>
                {
                    _soundModel.GetReelAccelerationSound().Stop();
                    _cheshireCat.PostStateMachineEvent(CatTapStateName);

                    // Plays one cat sound per win and then moves the rotating index forward.
                    _catWildSounds[_sndIndex++].Play();

                    if (_sndIndex >= _catWildSounds.Count)
                        _sndIndex = 0;
                }),
                ActionPlans.Delay(DelayBeforeGlow),
                new ParallelAction(animations),
                ActionPlans.Delay(_cheshireCat.FindStateDuration(CatTapStateName) - DelayBeforeGlow),
                new FuncAction(() =>
                {
                    _cheshireCat.PostStateMachineEvent(CatObserveStateName);
                    _glowActivator.Stop(new ReelActivatorParameters(0, 0, 0, 0));
                })
                );
        }

        public AbstractIntervalAction BuildLastWinAnimation(List<Line> winLines, List<List<int>> viewReels, int fsCount, ISpinConfig config, IReelSoundModel sounds)
        {
            // With no free spins count there is no line animation to play.
            if (fsCount <= 0)
                return new EmptyAction();
            return _actionPlanBuilder.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
        }

        public AbstractIntervalAction BuildStartRespinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            // Enables the bottom panel and stops the sticky wild animations before handing off to
            // the base game spin start plan.
            return new SequenceAction(
                new FuncAction(() =>
                {
                    _aggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                }),
                new FuncAction(() =>
                {
                    _wildActivator.StopWilds();
                }),
                _actionPlanBuilder.BuildStartSpinPlan(config, sounds, anticipatorConfig));
        }

        public AbstractIntervalAction BuildEndOfRespinAnimation(List<List<int>> viewReels)
        {
            return new SequenceAction(
                new FuncAction(() => AbortRespins(viewReels, true)),
                ActionPlans.Delay(CatEndVoiceDuration)
            );
        }

        /// <summary>
        /// Ends the respin round at once. It silences the acceleration sound, sets the cat to its
        /// last state, hides the Alice icon and stops the respins and glow activators. It either
        /// applies the wilds to viewReels or removes them all, and clears CurrentWildsMap in both
        /// cases so the next round starts with no sticky positions.
        /// </summary>
        public void AbortRespins(List<List<int>> viewReels, bool applyWilds)
        {
            _soundModel.GetReelAccelerationSound().Stop();
            _cheshireCat.PostStateMachineEvent(CatLastStateName);
            ToggleAliceIcon(false);
            _respinsActivator.Stop(new ReelActivatorParameters(-1));
            if (applyWilds)
                _wildActivator.ApplyWilds(viewReels);
            else
                _wildActivator.RemoveAllWilds();
            _wildActivator.CurrentWildsMap.Clear();
            _glowActivator.Stop(new ReelActivatorParameters(0, 0, 0, 0));
        }

        /// <summary>
        /// Sends "show" or "default" to the Alice icon. The glow activator is started with the same
        /// parameters whether the icon is shown or hidden.
        /// </summary>
        public void ToggleAliceIcon(bool isShow)
        {
            _alice.PostStateMachineEvent(isShow ? "show" : "default");
            _glowActivator.Start(new ReelActivatorParameters(0, 0, 1, 0));
        }

        /// <summary>
        /// Posts the appear state, waits either the appear state's duration or nothing, then
        /// switches the cat to its observe state and enables the bottom panel.
        /// </summary>
        private AbstractIntervalAction BuildCheshireCatAppearAnimation(bool delay)
        {
            return new SeriesAction(
                new FuncAction(() => _cheshireCat.PostStateMachineEvent(CatAppearStateName)),
                ActionPlans.Delay(delay ? _cheshireCat.FindStateDuration(CatAppearStateName) : 0),
                new FuncAction(() =>
                {
                    _cheshireCat.PostStateMachineEvent(CatObserveStateName);
                    _aggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                }));
        }
    }
}
