/*
 * Builds and runs this game's bottom panel. Dependencies come in through the constructor.
 * OnInitialize creates the panel and registers the spin, bet, win, paytable, max bet, optional
 * autospin and bet change presenters against it. Show and Hide add the panel to and remove it from
 * the bottom panel scene, and HandleEvent forwards win amount events to the total win presenter
 * before normal handling.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnBottomPanelComponent : BottomPanelComponentBase
    {
        private readonly Game _game;
        private readonly BetManager _betManager;
        private readonly ResourceManager _resourceManager;
        private readonly UIFactory _uiFactory;
        private readonly MachinesUIFactory _machinesUiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly GameSession _gameSession;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly AutospinFeature _autospinFeature;
        /// <summary>
        /// Created in OnInitialize and handed to several presenters, often as more than one
        /// argument.
        /// </summary>
        private AliceMachineBottomPanel _bottomPanel;

        /// <summary>
        /// Kept in a field, unlike the other presenters, so HandleEvent can push win amounts to it.
        /// HandleEvent therefore relies on OnInitialize having run.
        /// </summary>
        private AliceReturnShowTotalWinInfoPresenter _showTotalWinInfo;

        public AliceReturnBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory, MachinesUIFactory machinesUiFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature)
            : base(machinesEventAggregator)
        {
            _game = game;
            _betManager = betManager;
            _resourceManager = resourceManager;
            _uiFactory = uiFactory;
            _machinesUiFactory = machinesUiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _gameSession = gameSession;
            _machinesEventAggregator = machinesEventAggregator;
            _autospinFeature = autospinFeature;
        }

        protected override void OnInitialize()
        {
            // The panel must exist before RegisterBlocks, because every presenter receives it.
            base.OnInitialize();

            _bottomPanel = _uiFactory.CreateAndInitialize<AliceMachineBottomPanel>();
            RegisterBlocks();
        }

        private void RegisterBlocks()
        {
            RegisterSpinBlock(new SpinStopPresenter(ItemFactory, _bottomPanel, _bottomPanel, this, BottomPanelSounds, _machinesEventAggregator));
            RegisterBlock(new ShowTotalBetInfoPresenter(_bottomPanel, _betManager));

            // Besides the usual presenter inputs it takes the state machine and slot state. This
            // is the instance HandleEvent updates.
            _showTotalWinInfo = new AliceReturnShowTotalWinInfoPresenter(_bottomPanel, this, _bottomPanel.FramePulse, _betManager, StateMachine, GameEnvironment.SlotState);

            RegisterBlock(_showTotalWinInfo);

            RegisterBlock(new PaytablePresenter(ItemFactory, _bottomPanel, BottomPanelSounds, this, _machinesUiFactory, _loadingOverlayFactory));

            // The tooltip wraps the max_bet_tooltip scene object found with BFSearch from the root
            // scene.
            var maxBetTooltipBlock = new MaxBetTooltipBlock(_game, new CustomMaxBetTooltip(GameEnvironment.RootScene.BFSearch<SceneObject>("max_bet_tooltip")), _betManager);
            RegisterMaxBetBlock(new MaxBetPresenter(ItemFactory, _bottomPanel, maxBetTooltipBlock, this, _betManager, _gameSession, BottomPanelSounds, _machinesEventAggregator));

            //has autospin
            if (_autospinFeature.IsAutospinEnable(GameId))
            {
                // Registered only when autospin is enabled for this game id, using the values the
                // feature gives for it. This component is passed as two different arguments.
                RegisterAutospin(new AutoSpinPresenter(ItemFactory, _bottomPanel, this, _autospinFeature.GetAutospinValues(GameId), _autospinFeature, this, _machinesEventAggregator));
            }

            RegisterBlock(new ChangingBetPresenter(ItemFactory, _bottomPanel, _betManager, BottomPanelSounds));
        }

        protected override void OnDispose()
        {
            _bottomPanel.Dispose();
            base.OnDispose();
        }

        protected override void Show()
        {
            Scenes.BottomPanelScene.AddChild(_bottomPanel);
        }

        protected override void Hide()
        {
            // Removal passes ComponentRemoveMode.Dispose, while OnDispose also calls Dispose on
            // the same panel.
            Scenes.BottomPanelScene.RemoveChild(_bottomPanel, ComponentRemoveMode.Dispose);
        }

        protected override bool HandleEvent(IEvent e)
        {
            var currentWinEvent = e as WinAmountEvent;
            if (currentWinEvent != null)
            {
                _showTotalWinInfo.SetTotalWin(currentWinEvent.WinAmount);
            }

            // Win events still reach the base handler, so forwarding them here does not stop
            // normal processing.
            return base.HandleEvent(e);
        }
    }
}
