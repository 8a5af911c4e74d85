/*
 * Adds a progress panel animation to free spins and scatter stops. Starting the component
 * subscribes to the slot's free spin start and stop events and registers CreateScatterAnimation
 * lazily on two state machine transitions. A free spin start restores the panel animator from the
 * progressive state and creates a balance animator, and a free spin stop tears both down. When the
 * required progressive state is active, each free spin or scatter animation plays a progress
 * animation if IconId lands on the last reel. The line animation then runs in parallel with the
 * balance update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext.Utils;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Components.Animations.FreeSpin;
using BRITEVEX.Machines.Slots.Components.Animations.FreeSpin.ProgressPanel;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    class BrewfestFreespinProgressAnimationComponent : FreespinAnimationComponent
    {
        private readonly Game _game;
        private readonly BrewfestFreeSpinsSoundComponent _soundComponent;
        private readonly MachinesEventAggregator _eventAggregator;
        private readonly ProgressPanelComponent _progressPanelComponent;
        private ProgressAnimator _balanceAnimator;
        /// <summary>
        /// Created in OnInitialize and restored on every free spin start, so it must exist before
        /// any event handler or animation factory runs.
        /// </summary>
        private BrewfestFreeSpinProgressPanelAnimator _animator;

        /// <summary>
        /// Overridable id of the progressive state whose active flag and checkpoints drive the
        /// panel.
        /// </summary>
        protected virtual int RequiredProgressStateId { get { return 2; } }

        protected virtual int IconId { get { return 12; } }

        public BrewfestFreespinProgressAnimationComponent(Game game, BrewfestFreeSpinsSoundComponent soundComponent,  MachinesEventAggregator eventAggregator, ProgressPanelComponent progressPanelComponent)
        {
            _game = game;
            _soundComponent = soundComponent;
            _eventAggregator = eventAggregator;
            _progressPanelComponent = progressPanelComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The animator is tied to the last reel, the same reel the animation factories search
            // for IconId.
            _animator = new BrewfestFreeSpinProgressPanelAnimator(GameEnvironment.ReelEngine, GameEnvironment.RootScene, GameEnvironment.ReelConfig.ReelCount - 1, IconId, Params.LongIcons);   
        }

        protected override void OnStart()
        {
            base.OnStart();
            GameEnvironment.SlotState.StartFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopFreeSpins += OnStopFreeSpins;
            var gameStateMachine = GameEnvironment.GameStateMachine;
            // The same factory serves both scatter transitions. It is set lazily, so the animation
            // is built from the response when the transition happens.
            gameStateMachine.StopToScatter.SetLazyAnimation<StopToScatter<SpinResponseEx>>(CreateScatterAnimation);
            gameStateMachine.StopToBeginFreeSpin.SetLazyAnimation<StopToBeginFreeSpin<SpinResponseEx>>(CreateScatterAnimation);
        }

        protected override void OnStop()
        {
            // Unsubscribes before base.OnStop, so no free spin event reaches the animators after
            // the component has stopped.
            GameEnvironment.SlotState.StartFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopFreeSpins -= OnStopFreeSpins;
            base.OnStop();
        }

        private void OnStartFreeSpins(SpinResponseEx spinResponseEx)
        {
            // FirstOrDefault lets a missing or inactive state restore the panel from progress 0
            // instead of throwing.
            var state = spinResponseEx.ProgressiveStates.FirstOrDefault(p => p.id == RequiredProgressStateId && p.isActive);
            _animator.Restore(state != null ? state.currentProgress : 0, spinResponseEx.FreeSpinsAmount);
            // A new balance animator is created for each free spin session, starting at
            // FreeSpinsAmount and pushing values into the panel through SetBalance.
            _balanceAnimator = new ProgressAnimator(_game, spinResponseEx.FreeSpinsAmount, _animator.SetBalance, null, null);
        }

        private void OnStopFreeSpins(SpinResponseEx spinResponseEx)
        {
            _animator.Reset();
            // Assumes a matching start event created _balanceAnimator, which the stop handler
            // disposes without a null check.
            _balanceAnimator.Dispose();
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            var lineAnimation = new SequenceAction(
                ((BrewfestActionPlanBuilder)apb).BuildFreeSpinsLineAnimation(response.IsStickyBeerFreeSpins(), response.WinLines, response.ViewReels, GameEnvironment.GameConfig.FreeSpinConfig, GameEnvironment.FreeSpinSoundModel),
            Common.RegularWildActionPlans.Line.EndBlink(GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig.BlinkDuration));
            // First requires the response to contain a state with RequiredProgressStateId and
            // throws otherwise. An inactive state skips every progress step.
            var prevState = response.ProgressiveStates.First(p => p.id == RequiredProgressStateId);
            if (!prevState.isActive)
            {
                return lineAnimation;
            }
            var parallel = new ParallelAction(lineAnimation, new FuncAction(() =>
            {
                _animator.SetFractFlag(response.FreeSpinsAmount);
                // The null check covers animations that run before the first free spin start has
                // created the balance animator.
                if (_balanceAnimator != null) _balanceAnimator.Animate(response.FreeSpinsAmount, 500.0f);
            }));
            

            // Despite the name, this is the row of the first IconId on the last reel, or -1. For
            // example, with 5 reels and reel 4 showing [7, 12, 4], the value is 1 when IconId is
            // 12.
            int reelIndex = response.ViewReels[GameEnvironment.ReelConfig.ReelCount - 1].IndexOf(IconId);
            // No progress animation is made when the icon did not land. It is also skipped when
            // the state has no checkpoints and its progress already equals progressiveSize, as
            // with 10 of 10.
            if (reelIndex == -1 || ((prevState.checkpoints == null || prevState.checkpoints.Length == 0) && prevState.currentProgress == prevState.progressiveSize))
            {
                return parallel;
            }
            // The default animation uses the progress of the first active state of any id, not
            // necessarily the required one.
            var progressAnimation = _animator.CreateAnimation(reelIndex, response.ProgressiveStates.First(p => p.isActive).currentProgress);
            if (prevState.checkpoints != null && prevState.checkpoints.Length > 0)
            {
                // Only the first FREE_SPIN_REEL_CHANGE checkpoint is used, and its value must
                // parse as an int or int.Parse throws.
                var checkpoints = prevState.checkpoints.Where(p => p.winType == "FREE_SPIN_REEL_CHANGE").ToArray();
                if (checkpoints.Length > 0)
                {
                    progressAnimation = _animator.CreateAnimation(reelIndex, prevState.currentProgress, int.Parse(checkpoints[0].value), response.ViewReels);
                }
            }
            // The background sound is lowered and the bottom panel disabled only for the length of
            // the progress animation. The line and balance animations run afterwards.
            return new SequenceAction(
                    new FuncAction(() => _soundComponent.LowSound()),
                    new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
                    progressAnimation,
                    new FuncAction(() => _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing)),
                    new FuncAction(() => _soundComponent.HighSound()),
                    parallel
                    );
        }

        private AbstractIntervalAction CreateScatterAnimation(SpinResponseEx response)
        {
            var apb = GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();
            // The progress bar animation runs before the scatter line animation and is built with
            // the regular sound model and spin config, not the free spin ones.
            var lineAnimation = new SequenceAction(
                _progressPanelComponent.CreateProgressBarAnimation(response, GetRegularSoundModel()),
                apb.BuildScatterLineAnimation(response.WinLines, response.ViewReels, GetRegularSpinConfig(), GameEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel())
                );
            var prevState = response.ProgressiveStates.First(p => p.id == RequiredProgressStateId);
            if (!prevState.isActive)
            {
                return lineAnimation;
            }
            var parallel = new ParallelAction(lineAnimation,  new FuncAction(() =>
            {
                _animator.SetFractFlag(response.FreeSpinsAmount);
                if (_balanceAnimator != null) _balanceAnimator.Animate(response.FreeSpinsAmount, 500.0f);
            }));
            int reelIndex = response.ViewReels[GameEnvironment.ReelConfig.ReelCount - 1].IndexOf(IconId);
            if (reelIndex == -1 || ((prevState.checkpoints == null || prevState.checkpoints.Length == 0) && prevState.currentProgress == prevState.progressiveSize))
            {
                return parallel;
            }
            var progressAnimation = _animator.CreateAnimation(reelIndex, response.ProgressiveStates.First(p => p.isActive).currentProgress);
            if (prevState.checkpoints != null && prevState.checkpoints.Length > 0)
            {
                var checkpoints = prevState.checkpoints.Where(p => p.winType == "FREE_SPIN_REEL_CHANGE").ToArray();
                if (checkpoints.Length > 0)
                {
                    progressAnimation = _animator.CreateAnimation(reelIndex, prevState.currentProgress, int.Parse(checkpoints[0].value), response.ViewReels);
                }
                // This check comes after the reel change one, so a START_MINI_GAME checkpoint wins
                // when both are present.
                checkpoints = prevState.checkpoints.Where(p => p.winType == "START_MINI_GAME").ToArray();
                if (checkpoints.Length > 0)
                {
                    progressAnimation = _animator.CreateFinalAnimation(reelIndex, prevState.currentProgress);
                }

            }
            var actions = new List<AbstractIntervalAction>();
            // When progress has reached progressiveSize, the background sound is ended instead of
            // lowered and is not restarted. For example, at progressiveSize 10 and currentProgress
            // 10, a START_MINI_GAME checkpoint gives EndBgSound, the final animation, then the
            // parallel step.
            var isEnd = prevState.currentProgress == prevState.progressiveSize;
            actions.Add(!isEnd ? new FuncAction(() => _soundComponent.LowSound()) : new FuncAction(() => _soundComponent.EndBgSound()));
            actions.Add(progressAnimation);
            if (!isEnd)
            {
                actions.Add(new FuncAction(() => _soundComponent.StartBgSound()));
            }
            actions.Add(parallel);
            return new SequenceAction(actions);
        }

        /// <summary>
        /// Gift spins use the gift spin config and show only the line animation, with no progress
        /// panel step.
        /// </summary>
        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return ((BrewfestActionPlanBuilder)apb).BuildFreeSpinsLineAnimation(response.IsStickyBeerFreeSpins(), response.WinLines, response.ViewReels, GameEnvironment.GameConfig.GiftSpinConfig, GameEnvironment.FreeSpinSoundModel);
        }
    }
}
