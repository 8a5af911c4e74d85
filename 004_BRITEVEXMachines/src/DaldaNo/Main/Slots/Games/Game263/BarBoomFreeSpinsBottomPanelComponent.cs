/*
 * Drives the custom free-spins bottom panel: its running win total, its multiplier, and its
 * appear, restore and hide steps. State-machine handlers enable the panel when free spins begin or
 * a session restores into them, and disable it when they end or gift spins begin. Enabling hides
 * the standard bottom panel. Animation builders return action sequences that advance _totalWin at
 * build time and count the shown value up while they play. Bonus wins arrive through
 * BonusGameEndedEvent, are stored in _bonusWin and are read later by OnBonusWin. When the last
 * view reel contains icon id 12, a chain of fly and popup steps carries the new multiplier onto
 * the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Extensions;
using Evtero.Scene;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common.Model;
using ReelsEngine.BaseGame.StateMachine.States;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
    class BarBoomFreeSpinsBottomPanelComponent : SlotComponentBase
    {
        private const string FsStateName = "fs";
        private const string WinStateName = "win";
        private const string PlayStateName = "play";
        private const string StaticStateName = "static";
        private const string DefaultStateName = "default";
        private const string ShowStateName = "show";
        private const string HideStateName = "hide";
        private const string AppearStateName = "appear";
        private const string FreeSpinAmountKey = "freeSpinAmount";
        private const string MultiplierKey = "multiplier";

        private const string PanelName = "fs_panel";
        private const string DetonatorSoundName = "detonator_sound";
        private const string MultipTextName = "multip_text";
        private const string MultipHolderName = "multip_holder";
        private const string FreeSpinPopupName = "fs_popup";
        private const string FlyTextName = "fly_text";
        private const string WinKeyName = "win";
        private const string FlyDetonatorName = "fly_detonator";
        private const string PopupPlaceholderName = "fs_popup_placeholder";
        private const string ReelBgName = "reel_bg";

        private readonly BetManager _betManager;

        private readonly GameSession _gameSession;

        private readonly ActionActivator _actionActivator;

        private readonly MachinesEventAggregator _machinesEventAggregator;

        private BarBoomFreeSpinsBottomPanel _panel;

        private SceneObject _fsPanelObject;

        private SceneObject _reelBgObject;

        /// <summary>
        /// Duration of one configured line-blink cycle. It sets both the length of the count-up and
        /// the pause after it.
        /// </summary>
        private float _increaseAmountDuration;

        /// <summary>
        /// Unmultiplied running total shown on the panel. Enabling seeds it from freeSpinAmount
        /// divided by the multiplier, and each AttachBottomPanelAnimation call adds to it.
        /// </summary>
        private double _totalWin;

        /// <summary>
        /// Win from the latest BonusGameEndedEvent. It is never cleared, so it stays until the next
        /// such event.
        /// </summary>
        private double _bonusWin;

        /// <summary>
        /// True when the current bet is below 1; passed to SetTotalWin with every value.
        /// </summary>
        private bool _fractionalBet;

        /// <summary>
        /// Makes enable and disable take effect only on an actual change.
        /// </summary>
        private bool _enabled;

        /// <summary>
        /// Lets the appear animation play once per enable; both enable and disable clear it.
        /// </summary>
        private bool _animated;

        public BarBoomFreeSpinsBottomPanelComponent(BetManager betManager, GameSession gameSession, MachinesEventAggregator machinesEventAggregator, Game game)
        {
            _betManager = betManager;
            _gameSession = gameSession;
            _machinesEventAggregator = machinesEventAggregator;
            // A single activator is reused; each detonator run replaces its Action before starting
            // it.
            _actionActivator = new ActionActivator(game);
        }

        protected override void OnInitialize()
        {
            // Builds the popup once so CreateDetonatorAnimation can Get the same instance each
            // time.
            ResourceManager.Build<SceneObject>("fs_popup/fspopup.object");

            // The three bonus transitions build their animation from OnBonusWin with the response
            // available when the transition runs.
            StateMachineExtensions.SetLazyAnimation<BonusToFreeSpin<SpinResponseEx>>(StateMachine.BonusToFreeSpin, OnBonusWin);
            StateMachineExtensions.SetLazyAnimation<BonusToEndFreeSpin<SpinResponseEx>>(StateMachine.BonusToEndFreeSpin, OnBonusWin);
            StateMachineExtensions.SetLazyAnimation<BonusToGiftSpin<SpinResponseEx>>(StateMachine.BonusToGiftSpin, OnBonusWin);

            ISpinConfig freespinConfig = GameEnvironment.GameConfig.FreeSpinConfig;
            // The blink action is only built to read its Duration; it is never played.
            _increaseAmountDuration = ReelsEngine.BaseGame.ActionPlans.Line.Blink(GameEnvironment.LineRenderObject, freespinConfig.BlinkDuration, freespinConfig.BlinkIterations).Duration;

            _fsPanelObject = GameEnvironment.RootScene.FindById<SceneObject>(PanelName);
            _panel = new BarBoomFreeSpinsBottomPanel(_fsPanelObject);

            _reelBgObject = GameEnvironment.RootScene.BFSearch<SceneObject>(ReelBgName);
        }

        protected override void OnStart()
        {
            // Each subscription here must be matched by the removal in OnStop.
            StateMachine.BeginFreeSpins.ParamedExited += OnStartFreeSpins;
            StateMachine.MakeRequest.ParamedEntering += OnMakeRequestEntering;
            StateMachine.BeginGiftSpins.ParamedEntering += BeginGiftSpinsOnParamedEntering;
            StateMachine.EndOfFreeSpins.Entered += OnEndFreeSpins;
            StateMachine.InitGame.ParamedEntering += OnInitGameParamedEntering;
        }

        protected override void OnStop()
        {
            StateMachine.BeginFreeSpins.ParamedExited -= OnStartFreeSpins;
            StateMachine.MakeRequest.ParamedEntering -= OnMakeRequestEntering;
            StateMachine.BeginGiftSpins.ParamedEntering -= BeginGiftSpinsOnParamedEntering;
            StateMachine.EndOfFreeSpins.Entered -= OnEndFreeSpins;
            StateMachine.InitGame.ParamedEntering -= OnInitGameParamedEntering;
        }

        private void BeginGiftSpinsOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            // Starting gift spins runs the same teardown as the end of free spins, including
            // resuming the state machine and dispatching the win events.
            OnEndFreeSpins();
        }

        private void OnMakeRequestEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!GameEnvironment.SlotState.IsFreespins) return;

            // A scatter spin that follows a response with a free-spin count of 0 clears only the
            // shown total; _totalWin itself is reset when the panel is next enabled.
            if (current.IsScatter && previous != null && previous.FreeSpins.Count == 0)
            {
                _panel.SetTotalWin(0, _fractionalBet);
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            var ge = e as BonusGameEndedEvent;
            // The event is still passed on to the base handler after the win is stored.
            if (ge != null) _bonusWin = ge.WinAmount;

            return base.HandleEvent(e);
        }

        private void OnInitGameParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            // A session that restores into non-gift free spins shows the panel at once; any other
            // start hides it and resets the reel background.
            if (current.FreeSpins.Count > 0 && !current.FreeSpins.IsGift)
            {
                EnableCustomBottomPanel(current, true);
            }
            else
            {
                ChangePanelVisibility(false);
                _reelBgObject.PostStateMachineEvent(DefaultStateName);
            }
        }

        private void ChangePanelVisibility(bool isVisible)
        {
            if (_fsPanelObject != null)
                _fsPanelObject.PostStateMachineEvent(isVisible ? StaticStateName : DefaultStateName);
        }

        private AbstractIntervalAction OnBonusWin(SpinResponseEx current)
        {
            // This changes the response itself. Example: bonus win 5 with multiplier 3 adds 15 to
            // FreeSpinsAmount, which OnEndFreeSpins later reports.
            if (current.FreeSpins.Count == 0)
                current.FreeSpinsAmount += _bonusWin * Convert.ToInt32(current.AsOre().user_bet.specificGameParameters[MultiplierKey]);

            var response = current.AsOre();
            // The bonus win is added here without the multiplier, which matches the unmultiplied
            // _totalWin.
            double win = current.WinLines.Sum(s => s.WinAmount) + _bonusWin;

            if(win < 0.00001f)
                return new EmptyAction();
            
            // The timed EmptyAction gives the count-up a base action of the same length to run
            // beside.
            var actions = new List<AbstractIntervalAction>
                {
                    AttachBottomPanelAnimation(new EmptyAction().WithDuration(_increaseAmountDuration), win,
                                               Convert.ToInt32(response.user_bet.specificGameParameters[MultiplierKey]), current.ViewReels.Last().Contains(12))
                };

            // When gift free spins begin, the panel is switched off after the count-up finishes.
            if (current.FreeSpins.IsBegin && current.FreeSpins.IsGift)
            {
                actions.Add(new FuncAction(DisableCustomBottomPanel, true));
            }

            return new SeriesAction(actions);
        }

        public AbstractIntervalAction AttachAppearPanelAnimation(AbstractIntervalAction attachTo)
        {
            // The first call per enable posts "appear", waits that state's duration, switches the
            // reel background to "fs" and then runs attachTo. Later calls return attachTo
            // unchanged.
            if (!_animated)
            {
                _animated = true;
                return new SeriesAction(new List<AbstractIntervalAction>
                {
                    new FuncAction(() => _fsPanelObject.PostStateMachineEvent(AppearStateName), true),
                    new EmptyAction().WithDuration(_fsPanelObject.FindStateDuration(AppearStateName)),
                    new FuncAction(() => _reelBgObject.PostStateMachineEvent(FsStateName), true),
                    attachTo
                });
            }
            return attachTo;
        }

        public AbstractIntervalAction AttachRestorePanelAnimation(AbstractIntervalAction attachTo)
        {
            return new SeriesAction(new FuncAction(() => _fsPanelObject.PostStateMachineEvent(StaticStateName), true), attachTo);
        }

        public AbstractIntervalAction AttachBottomPanelAnimation(AbstractIntervalAction attachTo, double winAmount, int multiplier,
                                                                 bool isDetonator)
        {
            var actions = new List<AbstractIntervalAction>();
            if (isDetonator)
                actions.Add(CreateDetonatorAnimation(multiplier));

            // _totalWin moves when the plan is built, not when it plays, so the next call starts
            // from this call's end value. Example: total 20 and win 5 count the panel from 20 to
            // 25.
            double startWin = _totalWin;
            _totalWin += winAmount;

            var winAction = new InterpolateAction<double>()
                .WithParameters(_increaseAmountDuration, startWin, _totalWin, MathHelper.LinearInterpolation);
            winAction.ValueChange += v => _panel.SetTotalWin(v, _fractionalBet);
            actions.Add(new ParallelAction(attachTo, winAction));
           
            // The extra pause of the same length holds the final value before the sequence ends.
            actions.Add(new EmptyAction().WithDuration(_increaseAmountDuration));

            return new SeriesAction(actions);
            
        }

        private AbstractIntervalAction CreateDetonatorAnimation(int newMultiplier)
        {
            // The row comes from the state machine's current response. IndexOf returns the first
            // row holding icon id 12.
            int lastReelIndex = GameEnvironment.ReelEngine.ReelConfig.ReelCount - 1;
            int detonatorLine = StateMachine.MakeRequest.CurrentResponse.ViewReels.Last().IndexOf(12);

            // The same popup instance is added to the placeholder and removed again on every run.
            var popup = ResourceManager.Get<SceneObject>("fs_popup/fspopup.object");
            var innerPopup = popup.FindById<SceneObject>(FreeSpinPopupName);
            var flyText = GameEnvironment.RootScene.FindById<SceneObject>(FlyTextName);
            var detonatorSound = GameEnvironment.RootScene.FindById<SceneObject>(DetonatorSoundName);
            var flyDetonator = GameEnvironment.RootScene.FindById<SceneObject>(FlyDetonatorName);
            var popupHolder = GameEnvironment.RootScene.FindById<SceneObject>(PopupPlaceholderName);


            // The multiplier text is computed once, when the plan is built.
            string multString = BarBoomFreeSpinsBottomPanel.GetMultiplierText(newMultiplier);

            return new SeriesAction(new List<AbstractIntervalAction>
                {
                    new FuncAction(() =>
                        {
                            detonatorSound.PostStateMachineEvent(PlayStateName);
                            _actionActivator.Action = StartAnimationOnIcon(GameEnvironment.ReelEngine,
                                                                           lastReelIndex, detonatorLine,
                                                                           string.Empty);
                            _actionActivator.Start();
                        }, false),
                    new EmptyAction().WithDuration(GameEnvironment.IconModel.Icon(lastReelIndex, 12, true).Actions[string.Empty].Duration),
                    new FuncAction(() =>
                        {
                            var en = GameEnvironment.ReelEngine.GetStopedEntity(lastReelIndex, detonatorLine);
                            Vector2D pos = en.Get<Vector2D>(GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position));
                            // The entity position is offset by icons_holder's position before the
                            // fly object is placed there.
                            flyDetonator.Model.Position = pos + GameEnvironment.RootScene.FindById<SceneObject>("icons_holder").Model.Position;
                            flyDetonator.PostStateMachineEvent(PlayStateName);
                        }, true),
                    new MoveToObject(flyDetonator, _panel.DetonatorHolder)
                        .WithInterpolateFunction(Vector2D.LinearInterpolation)
                        .WithDuration(flyDetonator.FindStateDuration(PlayStateName)),
                    new FuncAction(() =>
                        {
                            flyDetonator.PostStateMachineEvent(DefaultStateName);
                            // Both texts get the multiplier before the popup is attached.
                            innerPopup.FindById<SceneObject>(MultipTextName).AsText().Text = multString;
                            flyText.FindById<SceneObject>(MultipTextName).AsText().Text = multString;
                            popupHolder.AddChild(popup);
                        }, true),
                    new FuncAction(() =>
                        {
                            // Runs as a separate step after AddChild. It sums the nested positions
                            // to place the fly text on the popup's multiplier holder.
                            flyText.Model.Position = innerPopup.FindById<SceneObject>(MultipHolderName).Model.Position + innerPopup.Model.Position
                                + popupHolder.Model.Position;
                        }, true),
                    new FuncAction(() =>
                        {
                            _fsPanelObject.PostStateMachineEvent(WinStateName);
                            innerPopup.PostStateMachineEvent(ShowStateName);
                        }, true),
                    new EmptyAction().WithDuration(_fsPanelObject.FindStateDuration(WinStateName)),
                    new FuncAction(() =>
                        {
                            innerPopup.PostStateMachineEvent(HideStateName);
                            flyText.PostStateMachineEvent(PlayStateName);
                        }, true),
                    new MoveToObject(flyText, _panel.MultiplierHolder)
                        .WithInterpolateFunction(Vector2D.LinearInterpolation)
                        .WithDuration(innerPopup.FindStateDuration(HideStateName)),
                    new FuncAction(() =>
                        {
                            flyText.PostStateMachineEvent(DefaultStateName);
                            // The panel shows the new multiplier only after the text lands.
                            _panel.SetMultiplier(newMultiplier);
                            popupHolder.RemoveChild(popup, ComponentRemoveMode.Animate);
                        }, true)
                });
        }

        private void EnableCustomBottomPanel(SpinResponseEx response, bool isRestore)
        {
            // A repeated call is ignored while the panel is on.
            if (_enabled) return;

            if (isRestore)
                ChangePanelVisibility(true);

            var responseR = response.AsOre();
            int multiplier = Convert.ToInt32(responseR.user_bet.specificGameParameters[MultiplierKey]);

            _enabled = true;
            _animated = false;
            _fractionalBet = _betManager.CurrentBet.Value < 1;
           
            // The shown total is the amount before the multiplier. Example: freeSpinAmount 60 with
            // multiplier 3 starts the total at 20.
            _totalWin = Convert.ToDouble(responseR.user_bet.specificGameParameters[FreeSpinAmountKey]) / multiplier;
            _panel.SetMultiplier(multiplier);
            _panel.SetTotalWin(_totalWin, _fractionalBet);
            _panel.SetBalance(_gameSession.Balance);

            // Hides the standard bottom panel and disables the cheat area;
            // DisableCustomBottomPanel sends the reverse events.
            _machinesEventAggregator.HideBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
        }

        public void DisableCustomBottomPanel()
        {
            if (!_enabled)
                return;

            ChangePanelVisibility(false);
            _enabled = false;
            _animated = false;

            _machinesEventAggregator.ShowBottomPanel.OnNext(Unit.Nothing);
            _machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }

        private void OnStartFreeSpins(SpinResponseEx response, SpinResponseEx previous)
        {
            EnableCustomBottomPanel(response, false);
        }

        private void OnEndFreeSpins()
        {
            _reelBgObject.PostStateMachineEvent(DefaultStateName);
            DisableCustomBottomPanel();
            // The state machine is resumed before the events go out, and both events carry
            // FreeSpinsAmount, which OnBonusWin may have raised.
            StateMachine.Resume();
            Parent.DispatchDivingEvent(new WinAmountEvent(StateMachine.MakeRequest.CurrentResponse.FreeSpinsAmount));
            Parent.DispatchDivingEvent(new ScatterMinigameEndedEvent(StateMachine.MakeRequest.CurrentResponse.FreeSpinsAmount, WinType.Normal));
        }

        private static AbstractIntervalAction StartAnimationOnIcon(ReelsEngine.ReelEngine engine, int reelIndex, int lineIndex, FastString animation)
        {
            // The entity is looked up only when the action runs, and a missing entity is skipped.
            return new FuncAction(() =>
                {
                    var entity = engine.GetStopedEntity(reelIndex, lineIndex);
                    if (entity != null)
                    {
                        engine.StartAnimation(entity, animation);
                    }
                }, false);
        }
    }
}
