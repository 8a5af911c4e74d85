/*
 * Drives two progress bars. On game init it reads each bar's current and maximum progress from the
 * spin response. For each spin it builds an animation: every trigger icon on the visible reels
 * plays sounds and sends a particle from the icon to its bar, the bar moves to its new step, and a
 * full bar resets after a pause. _steps holds the displayed progress per bar and is updated when
 * the animation is built, not when it plays, so restore and skip paths read the final values. Free
 * spins disable the panels, entering a bonus turns the tooltips off, and the skip button ends the
 * running animation and snaps the bars to their stored states.
 */
using NreProgressiveState = BRITEVEX.GameNRE.Model.NreProgressiveState;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2;
using ReelsEngine;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.Components;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Slots.Games.Game332.ProgressPanels
{
    internal class PeterPanProgressPanelComponent : SlotComponentBase
    {
        /// <summary>
        /// Every per-panel list below is indexed 0 to PanelsCount-1, and scene ids are built by
        /// formatting that index into the patterns; for example, panel 1 uses progress_1 and
        /// progress_1_states.
        /// </summary>
        private const int PanelsCount = 2;
        private const int ParticlesFlyDuration = 250;
        private const string PanelsPattern = "progress_{0}";
        private const string ProgressPanelsPattern = "progress_{0}_states";
        private const string StepStatePattern = "step_{0}";
        private const string StepRestorePattern = "static_{0}";
        private const string FlyParticalPattern = "fly_partical_{0}";
        private const string ProgressStepSoundPattern = "progress_step_{0}";
        private const string ProgressWinSoundPattern = "progress_win_{0}";

        private const string ParticalHolderId = "partical_holder";
        private const string IconsHolder = "icons_holder";

        private const string ShowState = "show";
        private const string DefaultState = "default";

        private const string ShowTooltipState = "in";
        private const string HideTooltipState = "out";
        private const string EnableState = "enable";
        private const string DisableState = "disable";
        private const string OffState = "off";

        /// <summary>
        /// Indexed like the other lists: panel 0 uses the first name and panel 1 the second, so the
        /// array needs at least PanelsCount entries for OnInitialize.
        /// </summary>
        private static readonly string[] TooltipNames = {"london_popup", "wendy_popup"};
        private readonly List<SceneObject> _panels = new List<SceneObject>(PanelsCount);
        private readonly List<SceneObject> _progressBars = new List<SceneObject>(PanelsCount);
        private readonly List<SceneObject> _particalHolders = new List<SceneObject>(PanelsCount);
        private readonly List<SceneObject> _tooltips = new List<SceneObject>(PanelsCount);
        private readonly List<SceneObject> _particlesFly = new List<SceneObject>(PanelsCount);

        private readonly List<BaseSoundSceneObject> _progressStepSounds = new List<BaseSoundSceneObject>(PanelsCount);
        private readonly List<BaseSoundSceneObject> _progressWinSounds = new List<BaseSoundSceneObject>(PanelsCount);
        /// <summary>
        /// Panel indices that got a trigger icon in the last built animation. An index is added
        /// once per matching icon, so OnSkipTriggered can process one panel several times.
        /// </summary>
        private readonly List<int> _lastBonuses = new List<int>(PanelsCount);
        /// <summary>
        /// Pause before the step sound per panel: panel 0 waits 1000 and panel 1 plays at once.
        /// </summary>
        private readonly List<int> _stepSoundDelay = new List<int> {1000, 0};

        private readonly MachinesEventAggregator _eventAggregator;
        private readonly PeterPanProgressPanelSkipBottomPanelComponent _skipBottomPanel;
        /// <summary>
        /// _steps is the displayed progress per panel and _stepsMax is the value at which the panel
        /// completes. OnInitialize fills both with zeros so they can be indexed before real values
        /// arrive.
        /// </summary>
        private readonly List<int> _steps = new List<int>(PanelsCount);
        private readonly List<int> _stepsMax = new List<int>(PanelsCount);
        /// <summary>
        /// Read once from icons_holder and added to particle start positions in
        /// BuildBonusAnimation.
        /// </summary>
        private Vector2D _iconsHolderOffset;

        private Vector2D _particleOffset;
        private bool _isSkipTriggered;
        private bool _isTooltipShowed;
        private bool _panelsDisabled;
        /// <summary>
        /// Last animation returned by CreateProgressBarAnimation; OnSkipTriggered ends it.
        /// </summary>
        private AbstractIntervalAction _progressBarAnimation;

        public PeterPanProgressPanelComponent(MachinesEventAggregator eventAggregator,
            PeterPanProgressPanelSkipBottomPanelComponent skipBottomPanel)
        {
            _eventAggregator = eventAggregator;
            _skipBottomPanel = skipBottomPanel;
        }

        protected override void OnInitialize()
        {
            var root = GameEnvironment.RootScene;
            _iconsHolderOffset = root.BFSearch<SceneObject>(IconsHolder).Model.Position;
            for (int i = 0; i < PanelsCount; i++)
            {
                _panels.Add(root.BFSearch<SceneObject>(string.Format(PanelsPattern, i)));
                _progressBars.Add(root.BFSearch<SceneObject>(string.Format(ProgressPanelsPattern, i)));
                // The particle target is searched inside the bar rather than from the root, so
                // each bar must contain its own partical_holder.
                _particalHolders.Add(_progressBars[i].BFSearch<SceneObject>(ParticalHolderId));
                _tooltips.Add(root.BFSearch<SceneObject>(TooltipNames[i]));
                _particlesFly.Add(root.BFSearch<SceneObject>(string.Format(FlyParticalPattern, i)));
                // Only the first sound object under each step node and each win node is kept.
                _progressStepSounds.Add(
                    root.FindById<SceneObject>(string.Format(ProgressStepSoundPattern, i)).FindByType<BaseSoundSceneObject>()[0]);
                _progressWinSounds.Add(
                    root.FindById<SceneObject>(string.Format(ProgressWinSoundPattern, i)).FindByType<BaseSoundSceneObject>()[0]);

                // Zero placeholders so per-panel indexing works until OnInitGameEntered stores the
                // real values.
                _steps.Add(0);
                _stepsMax.Add(0);
            }

            // Half of slot_start's size, later added to each icon position in BuildBonusAnimation.
            var slot = root.BFSearch<SceneObject>("slot_start").Model.Size;
            _particleOffset = new Vector2D(slot.Height/2f, slot.Width/2f);
        }

        /// <summary>
        /// The first transition from idle to a spin request dismisses any tooltips still shown.
        /// </summary>
        private void IdleToMakeRequestOnTriggered(Evtero.Events.Event @event)
        {
            if (_isTooltipShowed)
            {
                HideTooltip();
            }
        }

        protected override void OnStart()
        {
            GameEnvironment.SlotState.StartFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopFreeSpins += OnStopFreeSpins;

            StateMachine.InitGame.ParamedEntered += OnInitGameEntered;
            StateMachine.IdleToMakeRequest.Triggered += IdleToMakeRequestOnTriggered;
            // Both transitions lead to IdleOnEntered, which unsubscribes from both on its first
            // call, so tooltips appear only once after initial load.
            StateMachine.InitToIdle.Triggered += IdleOnEntered;
            StateMachine.InitToBonusRecovery.Triggered += IdleOnEntered;
            StateMachine.Bonus.Entering += OnBonusEntering;

            _skipBottomPanel.SkipButtonPresenter.SkipTriggered += OnSkipTriggered;
        }

        private void IdleOnEntered(Evtero.Events.Event e)
        {
            StateMachine.InitToIdle.Triggered -= IdleOnEntered;
            StateMachine.InitToBonusRecovery.Triggered -= IdleOnEntered;
            ShowTooltip();
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopFreeSpins -= OnStopFreeSpins;

            StateMachine.InitGame.ParamedEntered -= OnInitGameEntered;
            StateMachine.IdleToMakeRequest.Triggered -= IdleToMakeRequestOnTriggered;
            StateMachine.InitToIdle.Triggered -= IdleOnEntered;
            StateMachine.InitToBonusRecovery.Triggered -= IdleOnEntered;
            StateMachine.Bonus.Entering -= OnBonusEntering;

            _skipBottomPanel.SkipButtonPresenter.SkipTriggered -= OnSkipTriggered;
        }

        /// <summary>
        /// Sends every tooltip straight to off instead of out and clears the flag, so a later
        /// HideTooltip does nothing.
        /// </summary>
        private void OnBonusEntering()
        {
            _tooltips.ForEach((i, tooltip) =>
            {
                if (tooltip == null)
                {
                    return;
                }

                _isTooltipShowed = false;
                tooltip.PostStateMachineEvent(OffState);
            });
        }

        /// <summary>
        /// _isTooltipShowed becomes true only if at least one tooltip exists. HideTooltip relies on
        /// the flag to skip sending out again.
        /// </summary>
        private void ShowTooltip()
        {
            _tooltips.ForEach((i, tooltip) =>
            {
                if (tooltip == null)
                {
                    return;
                }

                _isTooltipShowed = true;
                tooltip.PostStateMachineEvent(ShowTooltipState);
            });
        }

        private void HideTooltip()
        {
            if (!_isTooltipShowed)
            {
                return;
            }

            _tooltips.ForEach((i, tooltip) =>
            {
                if (tooltip == null)
                {
                    return;
                }

                _isTooltipShowed = false;
                tooltip.PostStateMachineEvent(HideTooltipState);
            });
        }

        /// <summary>
        /// Panels stay disabled for the whole free-spin run. AdjustPanel also re-posts each bar's
        /// restore state.
        /// </summary>
        protected virtual void OnStartFreeSpins(SpinResponseEx obj)
        {
            _panelsDisabled = true;
            HideTooltip();
            AdjustPanel();
        }

        private void OnStopFreeSpins(SpinResponseEx obj)
        {
            _panelsDisabled = false;
            AdjustPanel();
        }

        /// <summary>
        /// Posts enable or disable to every panel, then restores each bar from _steps: a step of 3
        /// posts static_3, and 0 posts default.
        /// </summary>
        protected void AdjustPanel()
        {
            _panels.ForEach((_, p) => p.PostStateMachineEvent(_panelsDisabled ? DisableState : EnableState));
            SetProgressValue(_steps);
        }

        private void SetProgressValue(List<int> steps)
        {
            _progressBars.ForEach((i, p) => p.PostStateMachineEvent(steps[i] > 0 ? string.Format(StepRestorePattern, steps[i]) : DefaultState));
        }

        /// <summary>
        /// Panels start disabled when the initial response still has free spins, for example a
        /// Count of 5.
        /// </summary>
        private void OnInitGameEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            for (var i = 0; i < PanelsCount; i++)
            {
                var nreProgressiveState = GetProgressState(current, i);
                _steps[i] = nreProgressiveState.currentProgress;
                _stepsMax[i] = nreProgressiveState.progressiveSize;
            }
            _panelsDisabled = current.FreeSpins.Count > 0;
            AdjustPanel();
        }

        public AbstractIntervalAction CreateProgressBarAnimation(SpinResponseEx response, IReelSoundModel sounds)
        {
            // No animation when free spins have begun but Count differs from TotalFreeSpins, for
            // example 7 of 10.
            if (response.FreeSpins.IsBegin && response.FreeSpins.Count != response.TotalFreeSpins)
            {
                return new EmptyAction();
            }

            // Also no animation when any bar is full outside a bonus; _steps is then left
            // unchanged.
            if (response.ProgressiveStates.Any(p => p.currentProgress == p.progressiveSize) && !response.IsBonus)
            {
                return new EmptyAction();
            }

            var animations = new List<AbstractIntervalAction>();
            // Reset on each build: the skip flag and the list of panels that OnSkipTriggered must
            // clean up.
            _isSkipTriggered = false;
            _lastBonuses.Clear();
            for (var i = 0; i < PanelsCount; i++)
            {
                var index = i;
                var nreProgressiveState = GetProgressState(response, index);
                // Unchanged progress means no animation and no state post for this bar.
                if (_steps[i] == nreProgressiveState.currentProgress)
                {
                    continue;
                }
                // Stored before the animation plays, so skip and restore paths use the final step.
                _steps[i] = nreProgressiveState.currentProgress;
                var reels = response.ViewReels;
                var actionSeries = new List<AbstractIntervalAction>();
                var incompletePanel = false;
                // Scans every visible cell for this panel's trigger icon. Each match appends a
                // fly-and-sound animation and a step animation to one series, so two matches play
                // back to back with the same target step.
                for (var reelInex = 0; reelInex < reels.Count; reelInex++)
                {
                    for (var lineIndex = 0; lineIndex < reels[reelInex].Count; lineIndex++)
                    {
                        if (reels[reelInex][lineIndex] != PeterPanConstants.ProgressPanelTriggerIcons[i])
                        {
                            continue;
                        }

                        incompletePanel = true;
                        _lastBonuses.Add(index);
                        actionSeries.Add(BuildBonusAnimation(index, reelInex, lineIndex));
                        actionSeries.Add(BuildProgressIncreaseAnimation(index, _steps[i]));

                        // When progress equals the maximum, each match also appends a 2000 pause
                        // and a reset. For example, 10 of 10 shows step_10, waits, then goes to
                        // default.
                        if (_steps[i] != _stepsMax[i])
                        {
                            continue;
                        }

                        actionSeries.Add(new EmptyAction().WithDuration(2000));
                        actionSeries.Add(new FuncAction(() => ResetProgressPanel(index)));
                    }
                }
                // If progress changed but no trigger icon is visible, the bar jumps to its restore
                // state without animation.
                if (incompletePanel)
                {
                    animations.Add(new SeriesAction(actionSeries));
                }
                else
                {
                    _progressBars[i].PostStateMachineEvent(_steps[i] > 0 ? string.Format(StepRestorePattern, _steps[i]) : DefaultState);
                }
            }

            if (animations.Any())
            {
                // The bottom panel and cheat area are disabled and skip is enabled for the run.
                // All bars animate in parallel, then the start-spin sound fades and the panel is
                // enabled again.
                _progressBarAnimation = new SeriesAction
                {
                    DisableBottomPanelAction(),
                    new ParallelAction(animations),
                    sounds.GetStartSpinSound().FadeStop(),
                    EnableBottomPanelAction()
                };
                return _progressBarAnimation;
            }
            return new EmptyAction();
        }

        /// <summary>
        /// Zeroes the stored progress so later builds and AdjustPanel treat the bar as empty.
        /// </summary>
        protected virtual void ResetProgressPanel(int bonusIndex)
        {
            _steps[bonusIndex] = 0;
            _progressBars[bonusIndex].PostStateMachineEvent(DefaultState);
        }

        /// <summary>
        /// Returns two parallel tracks. One plays the step sound after the panel's delay, plus the
        /// win sound when the step is at the maximum. The other plays the icon's sound, animates
        /// the icon, and flies a reset particle from the icon to the bar's holder.
        /// </summary>
        protected virtual AbstractIntervalAction BuildBonusAnimation(int bonusIndex, int reel, int line)
        {
            var iconAnimated = GameEnvironment.ReelEngine.GetStopedEntity(reel, line);
            var position = iconAnimated.Get<Vector2D>(GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(
                ComponentNames.Position));
            var stepSound = _progressStepSounds[bonusIndex];
            var progressFinalSound = GameEnvironment.IconModel.GetIconSound(PeterPanConstants.ProgressPanelTriggerIcons[bonusIndex]);
            position += _particleOffset;
            return new ParallelAction
            {
                new SeriesAction
                {
                    // The win-sound choice is made at build time, when _steps already holds the
                    // new progress.
                    Sounds.Stop(stepSound),
                        new EmptyAction().WithDuration(_stepSoundDelay[bonusIndex]),
                        Sounds.Play(stepSound),
                        _steps[bonusIndex] != _stepsMax[bonusIndex] ? (AbstractIntervalAction)new EmptyAction() : new SeriesAction
                        {
                            Sounds.Stop(_progressWinSounds[bonusIndex]),
                                Sounds.Play(_progressWinSounds[bonusIndex])
                        }
                },
                new SeriesAction
                {
                    Sounds.Stop(progressFinalSound),
                    Sounds.Play(progressFinalSound),
                    new FuncAction(() => GameEnvironment.ReelEngine.StartAnimation(iconAnimated, string.Empty)),
                    new FuncAction(() => ResetParticles(_particlesFly[bonusIndex])),
                    new FuncAction(() => _particlesFly[bonusIndex].Model.Position = position + _iconsHolderOffset),
                    new FuncAction(() => _particlesFly[bonusIndex].PostStateMachineEvent(ShowState)), 
                    new MoveToObject(_particlesFly[bonusIndex],_particalHolders[bonusIndex])
                        .WithInterpolateFunction(Vector2D.LinearInterpolation)
                        .WithDuration(ParticlesFlyDuration),
                    new FuncAction(() => _particlesFly[bonusIndex].PostStateMachineEvent(DefaultState)),
                },
            };
        }

        /// <summary>
        /// Resets the first particle system under the node so each flight starts fresh.
        /// </summary>
        private void ResetParticles(SceneObject particles)
        {
            particles.FindByType<ParticleSceneObject>().First().Reset();
        }

        /// <summary>
        /// The state post is skipped once a skip has happened, so the bar keeps the state
        /// OnSkipTriggered set. The wait still lasts the state's length from FindStateDuration.
        /// </summary>
        private AbstractIntervalAction BuildProgressIncreaseAnimation(int bonusIndex, int progress)
        {
            return new SequenceAction
            {
                new FuncAction(() =>
                {
                    if (!_isSkipTriggered)
                    {
                        _progressBars[bonusIndex].PostStateMachineEvent(progress > 0 ? string.Format(StepStatePattern, progress) : DefaultState);
                    }
                }),
                new EmptyAction().WithDuration(_progressBars[bonusIndex].FindStateDuration(progress > 0 ? string.Format(StepStatePattern, progress) : DefaultState)),
            };
        }

        /// <summary>
        /// Matches by id rather than by position; First throws when no state has that id.
        /// </summary>
        private NreProgressiveState GetProgressState(SpinResponseEx response, int stateId)
        {
            return response.ProgressiveStates.First(state => state.id == stateId);
        }

        private AbstractIntervalAction DisableBottomPanelAction()
        {
            return new FuncAction(() =>
            {
                _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
                _eventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
                _skipBottomPanel.SkipButtonPresenter.Enable();
            });
        }

        private AbstractIntervalAction EnableBottomPanelAction()
        {
            return new FuncAction(EnableBottomPanel);
        }

        /// <summary>
        /// Mirrors DisableBottomPanelAction, turning the skip button off first.
        /// </summary>
        private void EnableBottomPanel()
        {
            _skipBottomPanel.SkipButtonPresenter.DisableAll();
            _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
            _eventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }

        /// <summary>
        /// Stops the animation, icon animations and each affected panel's sounds, then sets bars
        /// directly. Progress strictly between 0 and the maximum posts static_N, while 0 or a full
        /// bar posts default, matching the reset a full bar would have reached.
        /// </summary>
        private void OnSkipTriggered()
        {
            _isSkipTriggered = true;
            _progressBarAnimation.End();
            GameEnvironment.ReelEngine.StopAllAnimations();
            foreach (var index in _lastBonuses)
            {
                _progressStepSounds[index].Stop();
                _progressWinSounds[index].Stop();
                _progressBars[index].PostStateMachineEvent(_steps[index] > 0 && _steps[index] < _stepsMax[index] ? string.Format(StepRestorePattern, _steps[index]) : DefaultState);
                StopIconSound(PeterPanConstants.ProgressPanelTriggerIcons[index]);
            }
        }

        /// <summary>
        /// Icons without a sound are skipped.
        /// </summary>
        private void StopIconSound(int iconIndex)
        {
            var bss = GameEnvironment.IconModel.GetIconSound(iconIndex);
            if (bss != null)
            {
                bss.Stop();
            }
        }
    }
}
