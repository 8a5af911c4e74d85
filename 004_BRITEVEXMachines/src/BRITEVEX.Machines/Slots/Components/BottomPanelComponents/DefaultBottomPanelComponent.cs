/*
 * Default bottom panel. During initialization it builds a MachineBottomPanel from the UI factory.
 * It then registers the spin/stop, total-bet, total-win, paytable and max-bet presenters, plus the
 * autospin presenter when enabled, and after them the bet and line presenters. Showing and hiding
 * add the panel to the bottom-panel scene or remove it. Subclasses change the set of presenters by
 * overriding RegisterPanelBlocks, RegisterBetBlocks or the Create methods. Through the protected
 * constructor the factories stay null, so initialization stops after the base setup and no panel
 * is built.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.PresenterBehaviors;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Components;
using Game = Evtero.Game;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    public class DefaultBottomPanelComponent : BottomPanelComponentBase
    {
        private readonly Game _game;
        protected readonly BetManager _betManager;
        private readonly ResourceManager _resourceManager;
        private readonly UIFactory _uiFactory;
        private readonly MachinesUIFactory _machinesUIFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly GameSession _gameSession;
        /// <summary>
        /// Holds the same aggregator the base stores, for use in this class.
        /// </summary>
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly AutospinFeature _autospinFeature;
        protected ShowTotalWinInfoPresenter _showTotalWinInfo;
        protected MachineBottomPanel BottomPanel;

        public DefaultBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature):
            base(machinesEventAggregator)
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

        /// <summary>
        /// Sets only the aggregator, so _uiFactory is null and OnInitialize returns before building
        /// BottomPanel or any presenters.
        /// </summary>
        protected DefaultBottomPanelComponent(MachinesEventAggregator machinesEventAggregator) :
            base(machinesEventAggregator)
        {
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            // The base runs first so BottomPanelSounds and the events exist before the presenters
            // below receive them.
            base.OnInitialize();
            if (_uiFactory == null) return;
            BottomPanel = _uiFactory.CreateAndInitialize<MachineBottomPanel>();
            // Panel blocks are registered before bet blocks, and that order is kept in the block
            // list.
            RegisterPanelBlocks();
            RegisterBetBlocks();
        }

        protected virtual void RegisterPanelBlocks()
        {
            RegisterSpinBlock(new SpinStopPresenter(ItemFactory, BottomPanel, BottomPanel, this, 
                BottomPanelSounds, _machinesEventAggregator));
            RegisterBlock(new ShowTotalBetInfoPresenter(BottomPanel, _betManager));
            // Keeping the presenter in a field lets HandleEvent pass WinAmountEvent values to it.
            RegisterBlock(_showTotalWinInfo = CreateShowTotalWinInfoPresenter());
            RegisterBlock(CreatePaytablePresenter());
            // The tooltip comes from GetMaxBetTooltip, which by default is the panel itself.
            var maxBetTooltipBlock = new MaxBetTooltipBlock(_game, GetMaxBetTooltip(), _betManager);
            RegisterMaxBetBlock(new MaxBetPresenter(ItemFactory, BottomPanel, maxBetTooltipBlock, this,
                _betManager, _gameSession, BottomPanelSounds, _machinesEventAggregator));
            // The autospin presenter is added only when the feature is enabled for this GameId,
            // with that game's autospin values.
            if (_autospinFeature.IsAutospinEnable(GameId))
            {
                RegisterAutospin(new AutoSpinPresenter(ItemFactory, BottomPanel, this, _autospinFeature.GetAutospinValues(GameId), _autospinFeature,
                    this, _machinesEventAggregator));
            }
        }

        protected virtual ShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            return new ShowTotalWinInfoPresenter(BottomPanel, this, BottomPanel.FramePulse, _betManager);
        }

        protected virtual IBottomPanelButtonsPresenter CreatePaytablePresenter()
        {
            return new PaytablePresenter(ItemFactory, BottomPanel, BottomPanelSounds, this,
                _machinesUIFactory, _loadingOverlayFactory);
        }

        protected virtual void RegisterBetBlocks()
        {
            RegisterBlock(new ChangingBetPresenter(ItemFactory, BottomPanel, _betManager, BottomPanelSounds));
            RegisterBlock(new ChangingLinesPresenter(ItemFactory, BottomPanel, _betManager, BottomPanelSounds));
            RegisterBlock(new ShowLinesInfoPresenter(BottomPanel, _betManager));
            RegisterBlock(new ShowBetInfoPresenter(BottomPanel, _betManager));
        }

        protected override void OnDispose()
        {
            // The panel is disposed before the base disposes the presenters; the null check covers
            // the case where it was never created.
            BottomPanel?.Dispose();
            base.OnDispose();
        }

        internal virtual IMaxBetTooltip GetMaxBetTooltip()
        {
            return BottomPanel;
        }

        protected override void Show()
        {
            Scenes.BottomPanelScene.AddChild(BottomPanel);
        }

        protected override void Hide()
        {
            Scenes.BottomPanelScene.RemoveChild(BottomPanel);
        }

        protected override bool HandleEvent(IEvent e)
        {
            // _showTotalWinInfo stays null until RegisterPanelBlocks has run, so wins arriving
            // before that are not shown.
            if (e is WinAmountEvent && _showTotalWinInfo != null)
            {
                _showTotalWinInfo.SetTotalWin(((WinAmountEvent) e).WinAmount);
            }
            return base.HandleEvent(e);
        }
    }
}
