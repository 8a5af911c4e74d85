/*
 * Extends the progress panel with a feather-gift path. When a gift icon component is set and the
 * wizard reel shows the owl-advance gift, the progress bar animation becomes a series. It disables
 * the bottom panel and enables skip, plays the gift icon's feathers action, restores the panel,
 * adds balance and fades the start-spin sound. The class also builds feather flight and owl
 * progress animations. A skip from the bottom panel ends the running animation and jumps the
 * display to the stored points. The skip subscription lasts from OnStart to OnStop.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.BaseGame;
using SYDENOR.Common.Screen;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
    internal class WizardOfLuckProgressPanelComponent : ProgressPanelComponent
    {
        private const string SliderDefaultState = "default";
        /// <summary>
        /// Delay between consecutive feather launches: feather i starts after i * 150 duration
        /// units.
        /// </summary>
        private const float FeatherInterval = 150f;

        private readonly WizardOfLuckBottomPanelComponent _skipBottomPanel;

        public WizardOfLuckGiftIconComponent GiftIconComponent { get; set; }

        public bool IsAnimationSkipped { get; set; }

        public WizardOfLuckProgressPanelComponent(MachinesEventAggregator eventAggregator,
            ProgressPaneldBalanceComponent balanceComponent,
            WizardOfLuckBottomPanelComponent skipBottomPanel,
            ScreenController screenController)
            : base(eventAggregator, balanceComponent,
                new ProgressPanelConstants(WizardOfLuckConstants.ProgressIconIndex, 1), screenController)
        {
            _skipBottomPanel = skipBottomPanel;
        }

        protected override void OnStart()
        {
            base.OnStart();
            _skipBottomPanel.SkipButtonPresenter.SkipTriggered += OnSkipTriggered;
        }

        protected override void OnStop()
        {
            _skipBottomPanel.SkipButtonPresenter.SkipTriggered -= OnSkipTriggered;
            base.OnStop();
        }

        public override AbstractIntervalAction CreateProgressBarAnimation(SpinResponseEx response, IReelSoundModel sounds)
        {
            // Reset on every build, so the flag reflects only a skip of this animation.
            IsAnimationSkipped = false;

            var wizardGiftsFeathers = GiftIconComponent != null
                && response.ViewReels[WizardOfLuckConstants.WizardReel].Contains((int)WizardOfLuckConstants.WizardGiftType.OwlAdvance);
            // Falls back to the base animation when there is no gift. It also falls back when free
            // spins begin and the count differs from the total.
            if (!wizardGiftsFeathers || (response.FreeSpins.IsBegin && response.FreeSpins.Count != response.TotalFreeSpins))
            {
                return base.CreateProgressBarAnimation(response, sounds);
            }

            var progressiveState = GetProgressState(response);
            // Unchanged progress also falls back. Otherwise the new progress is stored in _points
            // before building, and later displays read it.
            if (_points == progressiveState.currentProgress)
            {
                return base.CreateProgressBarAnimation(response, sounds);
            }
            _points = progressiveState.currentProgress;

            var actions = new List<AbstractIntervalAction>();
            // Order matters: the panel is disabled with skip enabled around the feathers action,
            // and balance and sound follow once the panel is back.
            DisableBottomPanel(actions);
            actions.Add(GiftIconComponent.BuildFeathersWizardAction(response.ViewReels));
            EnableBottomPanel(actions);
            actions.Add(_balanceComponent.BuildAddBalanceAction(response));
            actions.Add(ActionPlans.Sounds.FadeStop(sounds.GetStartSpinSound()));

            // Kept in _progressBarAnimation so that OnSkipTriggered and AbortAllPanelAnimations
            // can end it.
            _progressBarAnimation = new SeriesAction(actions);
            return _progressBarAnimation;
        }

        public AbstractIntervalAction BuildGiftFeathersAnimation(int giftedFeathers, int owlCountOnReels, Vector2D fromPosition)
        {
            var flights = new List<AbstractIntervalAction>();
            // With owls on the reels, one along-treasure flight is added, and feathers use only
            // fly objects after the first owlCountOnReels.
            if (owlCountOnReels > 0)
            {
                flights.Add(BuildAlongTreasureAnimation(StateMachine.MakeRequest.CurrentResponse.ViewReels));
            }

            var slider = Slider;
            for (var i = 0; i < giftedFeathers; i++)
            {
                // Example: 2 owls and 3 feathers use fly indexes 2, 3 and 4. The first index past
                // _pointsFly ends the loop.
                var flyIndex = owlCountOnReels + i;
                if (flyIndex >= _pointsFly.Count)
                {
                    break;
                }

                var feather = _pointsFly[flyIndex];
                // Each feather waits i * 150, hides, jumps to fromPosition, enters the fly state,
                // moves linearly to the slider over its own duration, then hides again.
                flights.Add(new SequenceAction(
                    new EmptyAction { Duration = i * FeatherInterval },
                    new FuncAction(() => feather.PostStateMachineEvent(_panelConstants.PointInvisibleAnimation)),
                    new FuncAction(() => feather.Model.Position = fromPosition),
                    new FuncAction(() => feather.PostStateMachineEvent(_panelConstants.PointFlyAnimation)),
                    new MoveToObject(feather, slider)
                        .WithInterpolateFunction(Vector2D.LinearInterpolation)
                        .WithDuration(_pointFlyDuration[flyIndex]),
                    new FuncAction(() => feather.PostStateMachineEvent(_panelConstants.PointInvisibleAnimation))));
            }

            // With no owls and no usable feathers, an empty action is returned instead of an empty
            // parallel.
            if (flights.Count == 0)
            {
                return new EmptyAction();
            }

            return new ParallelAction(flights);
        }

        public AbstractIntervalAction BuildGiftOwlAnimation(int currentProgress, int giftedFeathers, SpinResponseEx response)
        {
            // One step per gifted feather plus one per win item on the view reels.
            var steps = giftedFeathers + FindWinItems(response.ViewReels).Count;
            if (steps <= 0)
            {
                return new EmptyAction();
            }

            var actions = new List<AbstractIntervalAction> { BuildShipWinAnimation() };
            var progress = currentProgress;
            for (var i = 0; i < steps; i++)
            {
                // Progress wraps past _pointsMax to 1. Example: max 5, current 4 and 3 steps give
                // 5 (castle win, wait, reset), then 1, then 2.
                if (++progress > _pointsMax)
                {
                    progress = 1;
                }

                actions.Add(BuildProgressIncreaseAnimation(progress));

                if (progress == _pointsMax)
                {
                    actions.Add(BuildCastleWinAnimation());
                    actions.Add(CreateWaitAction(response));
                    actions.Add(new FuncAction(ResetProgressPanel));
                }
            }

            return new SequenceAction(actions);
        }

        public void AbortAllPanelAnimations()
        {
            // Ends the bar animation only if one is still running.
            if (_progressBarAnimation != null && !_progressBarAnimation.IsDone)
            {
                _progressBarAnimation.End();
            }

            StopProgressIconAnimation();

            foreach (var fly in _pointsFly)
            {
                fly.PostStateMachineEvent(_panelConstants.PointInvisibleAnimation);
            }

            SetState(_finish, _panelConstants.FinishStaticAnimation);
            // A full bar, with points at or above max, shows slider state 0.
            Slider.PostStateMachineEvent(GetSliderDefaultStateName(_points < _pointsMax ? _points : 0));
        }

        public void SetAfterBonusValues()
        {
            // Without a current response, the stored values are shown unchanged.
            var response = StateMachine.MakeRequest.CurrentResponse;
            if (response != null)
            {
                var progressiveState = GetProgressState(response);
                _points = progressiveState.currentProgress;
                _pointsMax = progressiveState.progressiveSize;
                _prizePool = progressiveState.coinsPrizePool;
            }

            // Points at or above max display as 0.
            var shownPoints = _points < _pointsMax ? _points : 0;
            SetProgressValue(shownPoints);
            SetProgressText(shownPoints);
            SetPrizeText(_prizePool);
            Slider.PostStateMachineEvent(GetSliderDefaultStateName(shownPoints));
        }

        protected override string GetSliderDefaultStateName(int progress, bool isWin = false)
        {
            // Built with GetIndexedStateName from the fixed default prefix and the progress value.
            return GetIndexedStateName(SliderDefaultState, progress);
        }

        protected override string GetSliderMoveStateName(int progress)
        {
            var indexedState = GetIndexedStateName(_panelConstants.SliderMoveAnimation, progress);
            // Uses the indexed move state when the slider's state machine has it, otherwise the
            // base name.
            return Slider.StateMachine.FindStateById(indexedState) != null
                ? indexedState
                : base.GetSliderMoveStateName(progress);
        }

        protected override void DisableBottomPanel(List<AbstractIntervalAction> actions)
        {
            base.DisableBottomPanel(actions);
            // The skip button is enabled while the panel is disabled, and EnableBottomPanel
            // disables it again before the panel returns.
            actions.Add(new FuncAction(() => _skipBottomPanel.SkipButtonPresenter.Enable(), true));
        }

        protected override void EnableBottomPanel(List<AbstractIntervalAction> actions)
        {
            actions.Add(new FuncAction(() => _skipBottomPanel.SkipButtonPresenter.Disable(), true));
            base.EnableBottomPanel(actions);
        }

        private void OnSkipTriggered()
        {
            // Ignored when no animation is running.
            if (_progressBarAnimation == null || _progressBarAnimation.IsDone)
            {
                return;
            }

            IsAnimationSkipped = true;
            _progressBarAnimation.End();
            StopProgressIconAnimation();

            // Unlike the abort path, points at or above max show as max here, not 0.
            var shownPoints = _points < _pointsMax ? _points : _pointsMax;
            SetProgressValue(shownPoints);
            SetProgressText(shownPoints);
            Slider.PostStateMachineEvent(_panelConstants.SliderShineAnimation);
        }

        private void StopProgressIconAnimation()
        {
            if (_lastAnimationEntity != null)
            {
                GameEnvironment.ReelEngine.StopAnimation(_lastAnimationEntity, string.Empty);
            }

            // The progress icon's sound is stopped too, when the icon model has one.
            var iconSound = GameEnvironment.IconModel.GetIconSound(ProgressPanelConstants.IconIndex);
            if (iconSound != null)
            {
                iconSound.Stop();
            }
        }
    }
}
