/*
 * Supplies this game's respin animations, which the base class attaches to respin state-machine
 * transitions, and reacts to two live events. When reel 0 stops during respins, it shows the Alice
 * icon. On the response with exactly two respins left, it also swaps the spin sound for the respin
 * sound. When a request state is entered just after respins run out, it checks reel 0 and may call
 * AbortRespins on the cast builder. OnStart sets up the builder and both subscriptions, and OnStop
 * removes the subscriptions.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.RespinsSlot;
using BRITEVEX.Machines.Slots.RespinsSlot.Transitions;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnRespinsAnimationComponent : RespinsAnimationComponent
    {
        private readonly MachinesEventAggregator _aggregator;
        private AliceReturnRespinsAnimationBuilder _builder;
        
        public AliceReturnRespinsAnimationComponent(
            AliceReturnRespinsAnimationBuilderComponent animationBuilderComponent,
            MachinesEventAggregator aggregator) 
            : base(animationBuilderComponent)
        {
            _aggregator = aggregator;
        }

        protected override void OnStart()
        {
            // The hard cast requires the builder component to supply an
            // AliceReturnRespinsAnimationBuilder; any other builder type throws
            // InvalidCastException here.
            _builder = (AliceReturnRespinsAnimationBuilder) AnimationBuilderComponent.RespinsAnimationBuilder;
            
            // Each subscription has a matching removal in OnStop, so a restart does not leave
            // handlers attached twice.
            GameEnvironment.ReelEngine.ReelStoped += ReelEngineOnReelStoped;
            StateMachine.MakeRequest.ParamedEntered += CheckIfRespinsEnded;
        }

        protected override void OnStop()
        {
            GameEnvironment.ReelEngine.ReelStoped -= ReelEngineOnReelStoped;
            StateMachine.MakeRequest.ParamedEntered -= CheckIfRespinsEnded;
        }

        private void CheckIfRespinsEnded(SpinResponseEx current, SpinResponseEx previous)
        {
            // Fires only on the step where respins ran out: previous had a positive count and
            // current has none. A null previous is skipped.
            if (current.RespinCount == 0 && previous != null && previous.RespinCount > 0)
            {
                var alicesCountOnStick = 3;
                // Counts reel 0 cells whose value is 3. With two or fewer, respins are aborted
                // here; with three or more, nothing happens in this handler.
                if (current.ViewReels[0].Count(r => r == 3) < alicesCountOnStick)
                {
                    _aggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                    // Zeroing the earlier response means a later call that compares against the
                    // same object no longer sees respins in progress.
                    previous.RespinCount = 0;
                    
                    _builder.AbortRespins(current.ViewReels, false);
                }
            }
        }

        private void ReelEngineOnReelStoped(int i)
        {
            // Only the stop of reel 0 matters; any other reel index returns at once.
            if (i != 0)
                return;
            
            if (StateMachine.MakeRequest.CurrentResponse.RespinCount > 0)
                _builder.ToggleAliceIcon(true);

            // With exactly two respins left, the regular start-spin sound stops, the free-spin
            // reel object gets "stop_sound", and the respin sound object gets "sound". Other
            // counts leave sound alone.
            if (StateMachine.MakeRequest.CurrentResponse.RespinCount == 2)
            {
                GameEnvironment.RegularSpinSoundModel.GetStartSpinSound().Stop();
                GameEnvironment.RootScene.BFSearch<SceneObject>("reels_free_spin").PostStateMachineEvent("stop_sound");
                GameEnvironment.Sounds.FindById<SceneObject>("reels_respin").PostStateMachineEvent("sound");
            }
        }

        /// <summary>
        /// Restored sessions first replay the recovered reels and restored icon indexes, then show
        /// the remaining respin count.
        /// </summary>
        protected override AbstractIntervalAction RespinsRecoveryAnimation(
            SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return new SequenceAction(
                builder.BuildRespinRecoveryAnimation(current.ViewReels, current.RestoredIconsIndexes),
                builder.BuildRespinCounterAnimation(current.RespinCount));
        }

        protected override AbstractIntervalAction RespinsToMakeRequestAnimation(IRespinsAnimationBuilder builder)
        {
            return builder.BuildStartRespinPlan(GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel,
                GameEnvironment.GameConfig.AnticipationConfig);
        }

        /// <summary>
        /// The begin animation and the stop plan run side by side rather than one after the other.
        /// </summary>
        protected override AbstractIntervalAction MakeRequestToStopBeginRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return new ParallelAction(
                builder.BuildBeginRespinAnimation(GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.RegularSpinSoundModel),
                builder.BuildStopRespinPlan(current.ViewReels, GameEnvironment.ReelEngine, 
                    GameEnvironment.GameConfig.AnticipationConfig, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel));
        }

        /// <summary>
        /// Same sequence as StopToRespinsAnimation: wins first, then the counter update.
        /// </summary>
        protected override AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return new SequenceAction(
                builder.BuildRespinWinAnimation(current.WinLines, current.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel),
                builder.BuildRespinCounterAnimation(current.RespinCount));
        }

        /// <summary>
        /// The base class also uses this for the transition into ending respins, so changes here
        /// affect both.
        /// </summary>
        protected override AbstractIntervalAction MakeRequestToStopRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return builder.BuildStopRespinPlan(current.ViewReels, GameEnvironment.ReelEngine,
                GameEnvironment.GameConfig.AnticipationConfig,  GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel);
        }

        protected override AbstractIntervalAction StopToRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return new SequenceAction(
                builder.BuildRespinWinAnimation(current.WinLines, current.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel),
                builder.BuildRespinCounterAnimation(current.RespinCount));
        }
            
        /// <summary>
        /// The bottom panel stays disabled through the end and last-win animations; the final step
        /// re-enables it. The last win receives the free spin count.
        /// </summary>
        protected override AbstractIntervalAction StopToEndRespinsAnimation(SpinResponseEx current, IRespinsAnimationBuilder builder)
        {
            return new SequenceAction(
                new FuncAction(() => _aggregator.DisableBottomPanel.OnNext(Unit.Nothing), true),
                builder.BuildEndOfRespinAnimation(current.ViewReels),
                builder.BuildLastWinAnimation(current.WinLines, current.ViewReels, current.FreeSpins.Count, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel),
                new FuncAction(() => _aggregator.EnableBottomPanel.OnNext(Unit.Nothing), true)
            );
        }
    }
}
