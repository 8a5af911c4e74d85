/*
 * Assembles the action sequences for each respins phase from the screen activator, the wild
 * activator, the bottom-panel signals and the shared base plan builder. Each Build method returns
 * an action without running it. FuncAction callbacks fire when the sequence reaches them, but
 * AnimationDuration is read while building. Recovery and win animations disable the bottom panel,
 * and the start-respin plan enables it again.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.RespinsSlot;

namespace BRITEVEX.Machines.Slots.Games.Game322
{
    internal class NeptunesFortuneRespinsAnimationBuilder : IRespinsAnimationBuilder
    {
        private readonly BaseActionPlanBuilder _actionPlanBuilder;
        private readonly IReelAnimationActivator _respinsActivator;
        private readonly NeptunesFortuneRespinsWildActivator _wildActivator;
        private readonly MachinesEventAggregator _eventAggregator;

        public NeptunesFortuneRespinsAnimationBuilder(BaseActionPlanBuilder actionPlanBuilder, IReelAnimationActivator respinsActivator, NeptunesFortuneRespinsWildActivator wildActivator, MachinesEventAggregator eventAggregator)
        {
            _actionPlanBuilder = actionPlanBuilder;
            _respinsActivator = respinsActivator;
            _wildActivator = wildActivator;
            _eventAggregator = eventAggregator;
        }


        /// <summary>
        /// Disables the panel, shows the intro without the welcome sound, restores wilds from the
        /// saved indexes, then waits for the character show duration.
        /// </summary>
        public AbstractIntervalAction BuildRespinRecoveryAnimation(List<List<int>> viewReels, object[] restoredIndexes)
        {
            ReelActivatorParameters parameters = new ReelActivatorParameters(-1, 0, 0, -1);
            return new SequenceAction(
                new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
                new FuncAction(() => _respinsActivator.Start(parameters)),
                new FuncAction(() => _wildActivator.RestoreWilds(viewReels, restoredIndexes)),
                new EmptyAction().WithDuration(_respinsActivator.AnimationDuration(parameters))
            );
        }

        /// <summary>
        /// The -2 here differs from recovery's -1 and selects the intro with the welcome sound. The
        /// start-spin sound stops, phase1 spans the spin stop delay, and Start is tied to phase2's
        /// value change rather than called up front.
        /// </summary>
        public AbstractIntervalAction BuildBeginRespinAnimation(ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            ReelActivatorParameters parameters = new ReelActivatorParameters(-1, 0, 0, -2);
            DiscreteAction<int> phase1 = new DiscreteAction<int>().WithParameters((float)spinConfig.SpinStopDelay, 0);
            DiscreteAction<int> phase2 = new DiscreteAction<int>().WithParameters(_respinsActivator.AnimationDuration(parameters), 1);

            phase2.ValueChange += (value) =>
            {
                _respinsActivator.Start(parameters);
            };

            return new SequenceAction(
                ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
                phase1,
                phase2
                );
        }

        /// <summary>
        /// Starts the activator and, in parallel, waits the duration it reports for the same
        /// parameters, so the action lasts as long as the counter animation.
        /// </summary>
        public AbstractIntervalAction BuildRespinCounterAnimation(int count)
        {
            ReelActivatorParameters parameters = new ReelActivatorParameters(-1, 0, 0, count);
            return new ParallelAction(
                new FuncAction(() => _respinsActivator.Start(parameters)),
                new EmptyAction().WithDuration(_respinsActivator.AnimationDuration(parameters)));
        }

        public AbstractIntervalAction BuildStopRespinPlan(List<List<int>> viewReels, ReelEngine reelEngine, IAnticipationConfig config, ISpinConfig spinConfig,
            IReelSoundModel sounds)
        {
            _wildActivator.ReplaceIcons(viewReels, spinConfig);

            // The loop starts at 1, so the first reel keeps its speed while each later reel is
            // accelerated to the anticipation speed.
            for (int i = 1; i < viewReels.Count; i++)
            {
                reelEngine.ChangeVelocity(i, new Vector2D(0, (float)config.AnticipatedSpinSpeed), (float)config.AcceleratedDuration);
            }

            // Runs as each reel stops. Except after the last reel, it starts the next reel's
            // anticipator and restarts the acceleration sound; for example, with five reels,
            // stopping reel 1 posts "reel_2", while reel 4 starts nothing. Reels after the first
            // play the anticipator sound when CheckUpOnWild is true, and otherwise the normal stop
            // sound.
            Action<int> setSlotActions = (reel) =>
            {
                reelEngine.Stop(reel, viewReels[reel]);
                if (reel < reelEngine.ReelConfig.ReelCount - 1)
                {
                    _respinsActivator.Start(new ReelActivatorParameters(reel + 1, 0, 0, 0));
                    sounds.GetReelAccelerationSound().Stop();
                    sounds.GetReelAccelerationSound().Play();
                }
                if (reel > 0 && _wildActivator.CheckUpOnWild(viewReels[reel]))
                {
                    sounds.GetAnticipatorSound(reel, 0).Play();
                }
                else
                {
                    sounds.GetStopReelSound(reel).Play();
                }
            };

            // Reel 0 takes the per-reel branch of Stop, so only the anticipator resets while the
            // character, frame and loop sound stay on.
            Action stopActions = () =>
            {
                _respinsActivator.Stop(new ReelActivatorParameters(0, 0, 0, 0));
                sounds.GetReelAccelerationSound().Stop();
            };

            return new SequenceAction(new List<AbstractIntervalAction> { ActionPlans.Spin.ReelAction(reelEngine.ReelConfig.ReelCount, config.ContinueDurationAnticipating, setSlotActions), ActionPlans.Spin.WaitForSlotStop(reelEngine),
                    new FuncAction(stopActions)
            }, true);
        }

        public AbstractIntervalAction BuildRespinWinAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(
                new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
                new FuncAction(() => _wildActivator.StartWilds(viewReels)),
                _actionPlanBuilder.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds));
        }

        public AbstractIntervalAction BuildLastWinAnimation(List<Line> winLines, List<List<int>> viewReels, int fsCount, ISpinConfig config, IReelSoundModel sounds)
        {
            // With fsCount 0 this returns an empty action; with 4 it plays the line animation.
            if (fsCount <= 0)
            {
                return new EmptyAction();
            }
            return _actionPlanBuilder.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
        }

        public AbstractIntervalAction BuildStartRespinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            // Re-enables the panel and stops the wilds before the usual start-spin plan runs.
            return new SequenceAction(
                new FuncAction(() => _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing)),
                new FuncAction(() => _wildActivator.StopWilds()),
                _actionPlanBuilder.BuildStartSpinPlan(config, sounds, anticipatorConfig));
        }

        public AbstractIntervalAction BuildEndOfRespinAnimation(List<List<int>> viewReels)
        {
            // Reel -1 takes the full reset in Stop, ending the loop sound and the intro visuals,
            // and then ApplyWilds runs on the final view.
            return new SequenceAction(
                new FuncAction(() => _respinsActivator.Stop(new ReelActivatorParameters(-1, 0, 0, -1))),
                new FuncAction(() => _wildActivator.ApplyWilds(viewReels)));
        }
    }
}
