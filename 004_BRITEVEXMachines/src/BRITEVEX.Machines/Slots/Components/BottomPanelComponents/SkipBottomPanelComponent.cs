/*
 * Bottom panel component for free-fall slots, with a spin/skip button, a respin-aware total win
 * and a max-bet block. OnInitialize creates the MachineBottomPanel and registers the presenter
 * blocks on it, passing this component as the reel state provider. OnStart hooks state machine
 * transitions (entering regular, free or gift spins, leaving respin recovery, stopping free spins)
 * to InvokeSlotStopHandler, which pushes the state machine's current response into the spin/skip,
 * max-bet and total-win presenters; OnStop removes the same hooks. Show and Hide attach the panel
 * to the bottom panel scene and to the tickable root.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using ReelsEngine.BaseGame.StateMachine.States;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    public class SkipBottomPanelComponent : BottomPanelComponentBase
    {
        private readonly Game _game;
        private readonly BetManager _betManager;
        private readonly ResourceManager _resourceManager;
        private readonly UIFactory _uiFactory;
        private readonly MachinesUIFactory _machinesUIFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly GameSession _gameSession;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly AutospinFeature _autospinFeature;
        /// <summary>
        /// Kept in fields because InvokeSlotStopHandler, OnRespinExited and HandleEvent call these
        /// presenters directly.
        /// </summary>
        private ShowRespinTotalWinInfoPresenter _showTotalWinInfo;
        private MaxBetSkipPresenter _maxBetPresenter;
        private SpinSkipPresenter _spinSkipPresenter;
        protected MachineBottomPanel BottomPanel;

        public SkipBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory,
            MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession,
            MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) : base(machinesEventAggregator)
        {
            _game = game;
            _betManager = betManager;
            _resourceManager = resourceManager;
            _uiFactory = uiFactory;
            _machinesUIFactory = machinesUIFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _gameSession = gameSession;
            _machinesEventAggregator = machinesEventAggregator;
            _autospinFeature = autospinFeature;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The panel must exist before any block is registered, since every block uses it as
            // its view.
            BottomPanel = _uiFactory.CreateAndInitialize<MachineBottomPanel>();
            
            RegisterBlock(new ShowTotalBetInfoPresenter(BottomPanel, _betManager));
            // this serves as the reel state provider and _game as the frame pulse for the count-up
            // animation.
            RegisterBlock(_showTotalWinInfo = new ShowRespinTotalWinInfoPresenter(BottomPanel, this, _game, _betManager));
            RegisterBlock(new PaytablePresenter(ItemFactory, BottomPanel, BottomPanelSounds, this, _machinesUIFactory,
                _loadingOverlayFactory));

            SceneObject scene = GameEnvironment.RootScene;
            // Two tooltips are built: the skip tooltip goes to the spin/skip presenter, and the
            // custom max-bet tooltip goes to MaxBetSkipPresenter.
            SkipTooltip tooltip = new SkipTooltip(scene.BFSearch<SceneObject>("skip_tooltip"));
            MaxBetTooltipBlock customMaxBetTooltip = new MaxBetTooltipBlock(_game,
                new CustomMaxBetTooltip(scene.BFSearch<SceneObject>("max_bet_tooltip")), _betManager);

            MaxBetTooltipBlock maxBetTooltip = new MaxBetTooltipBlock(_game, tooltip, _betManager);
            // BottomPanel is passed as both the spin button and the skip button.
            RegisterSpinBlock(_spinSkipPresenter = new SpinSkipPresenter(ItemFactory, BottomPanel, BottomPanel, this,
                BottomPanelSounds, maxBetTooltip, _machinesEventAggregator));
            RegisterBlock(_maxBetPresenter = new MaxBetSkipPresenter(ItemFactory, BottomPanel, customMaxBetTooltip, this, _betManager, _gameSession, BottomPanelSounds, _machinesEventAggregator));
            
            RegisterCustomBlocks();
            // Autospin is registered only when the feature is enabled for this GameId.
            if (_autospinFeature.IsAutospinEnable(GameId))
            {
                RegisterAutospin(new AutoSpinPresenter(ItemFactory, BottomPanel, this, _autospinFeature.GetAutospinValues(GameId),
                    _autospinFeature, this,
                    _machinesEventAggregator));
            }
        }

        /// <summary>
        /// Hook for subclasses to swap the bet-related blocks; this version registers a bet changer
        /// plus lines and bet info.
        /// </summary>
        protected virtual void RegisterCustomBlocks()
        {
            RegisterBlock(new ChangingBetPresenter(ItemFactory, BottomPanel, _betManager, BottomPanelSounds));
            RegisterBlock(new ShowLinesInfoPresenter(BottomPanel, _betManager));
            RegisterBlock(new ShowBetInfoPresenter(BottomPanel, _betManager));
        }

        protected override void OnStart()
        {
            // Entering a new spin state runs the stop handler, so the panel reflects the response
            // current at that moment.
            GameEnvironment.GameStateMachine.RegularSpin.Entered += InvokeSlotStopHandler;
            GameEnvironment.GameStateMachine.FreeSpin.Entered += InvokeSlotStopHandler;
            GameEnvironment.GameStateMachine.GiftSpin.Entered += InvokeSlotStopHandler;
            GameEnvironment.SlotState.StopFreeSpins += SlotStateOnStopFreeSpins;

            // The state machine must be a FreeFallGameStateMachine<SpinResponseEx>; with any other
            // type the cast yields null and the next line throws NullReferenceException.
            FreeFallGameStateMachine<SpinResponseEx> machine =
                GameEnvironment.GameStateMachine as FreeFallGameStateMachine<SpinResponseEx>;
            machine.Respin.ParamedExited += OnRespinExited;
            machine.RespinRecovery.Exited += InvokeSlotStopHandler;
            
            base.OnStart();
        }

        private void SlotStateOnStopFreeSpins(SpinResponseEx spinResponseEx)
        {
            InvokeSlotStopHandler();
        }

        private void OnRespinExited(SpinResponseEx current, SpinResponseEx previous)
        {
            // Only the max-bet presenter receives the respin result here; the other presenters are
            // not touched.
            _maxBetPresenter.SetSpinResponse(current);
        }

        private void InvokeSlotStopHandler()
        {
            // SetResponse must come before OnEndSpins, which reads the stored response to choose
            // the skip or spin button.
            _spinSkipPresenter.SetResponse(GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse);
            _spinSkipPresenter.OnEndSpins();
            _maxBetPresenter.OnEndSpins();
            // UpdateTotalWin both stores the response in the respin presenter and starts the count
            // toward its collapsing win amount.
            _showTotalWinInfo.UpdateTotalWin(GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse);
        }

        protected override void OnStop()
        {
            // Mirrors OnStart so no handler outlives the stop; the same cast requirement applies.
            GameEnvironment.GameStateMachine.RegularSpin.Entered -= InvokeSlotStopHandler;
            GameEnvironment.GameStateMachine.FreeSpin.Entered -= InvokeSlotStopHandler;
            GameEnvironment.GameStateMachine.GiftSpin.Entered -= InvokeSlotStopHandler;
            GameEnvironment.SlotState.StopFreeSpins -= SlotStateOnStopFreeSpins;

            FreeFallGameStateMachine<SpinResponseEx> machine =
                GameEnvironment.GameStateMachine as FreeFallGameStateMachine<SpinResponseEx>;
            machine.Respin.ParamedExited -= OnRespinExited;
            machine.RespinRecovery.Exited -= InvokeSlotStopHandler;
            
            base.OnStop();
        }

        protected override void OnDispose()
        {
            // The panel created in OnInitialize is disposed here, before base cleanup runs.
            BottomPanel.Dispose();
            base.OnDispose();
        }

        protected override void Show()
        {
            Scenes.BottomPanelScene.AddChild(BottomPanel);
            // Hide removes the panel from the same two parents in reverse order.
            GameEnvironment.TickableObject.AddChild(BottomPanel);
        }

        protected override void Hide()
        {
            GameEnvironment.TickableObject.RemoveChild(BottomPanel);
            Scenes.BottomPanelScene.RemoveChild(BottomPanel);
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is BonusGameEndedEvent)
            {
                // A finished bonus game's win amount replaces the total win and goes through
                // SetTotalWin, so it is notified and animated like any other total.
                _showTotalWinInfo.SetTotalWin(((BonusGameEndedEvent)e).WinAmount);
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Adapts the skip tooltip's scene object to IMaxBetTooltip: Show ignores its value and
        /// posts a "show" event to the object's state machine, and Hide posts "default".
        /// </summary>
        private class SkipTooltip : IMaxBetTooltip
        {
            private readonly SceneObject _tooltip;

            public SkipTooltip(SceneObject tooltip)
            {
                _tooltip = tooltip;
            }

            public void Show(double value)
            {
                _tooltip.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("show")));
            }

            public void Hide()
            {
                _tooltip.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
            }
        }
    }
}
