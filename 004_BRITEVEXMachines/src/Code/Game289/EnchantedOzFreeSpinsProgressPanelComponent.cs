/*
 * Bottom-panel component for the spin controls and the free-spin look. On initialize it finds the
 * panel and the "spinWizard_btn" button by name, wraps the button in a spin/stop presenter, and
 * adds an autospin presenter when autospin is enabled for this game. Between OnStart and OnStop it
 * listens for free spins starting and stopping. On those events it switches the panel's state
 * machine between "wizard" and "emerald" and hides or shows the bottom panel and the cheat area.
 * Show and Hide are empty, so visibility comes only from these events.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using Button = Evtero.SceneV2.Widgets.Button;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    class EnchantedOzFreeSpinsProgressPanelComponent : BottomPanelComponentBase
    {
        private readonly MachinesEventAggregator _eventAggregator;
        private SceneObject _bottomPanel;
        private CustomSpinStopPanel _spinStopPanel;
        private readonly AutospinFeature _autospinFeature;

        public EnchantedOzFreeSpinsProgressPanelComponent(
            MachinesEventAggregator eventAggregator,
            AutospinFeature autospinFeature
        ) : base(eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _autospinFeature = autospinFeature;
        }

        protected override void Show()
        {
        }

        protected override void Hide()
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Both lookups search the scene breadth-first by name. _bottomPanel is used by the
            // free-spin handlers, so OnInitialize must run before OnStart.
            _bottomPanel = GameEnvironment.RootScene.BFSearch<SceneObject>("bottom_panel");
            var startButton = GameEnvironment.RootScene.BFSearch<Button>("spinWizard_btn");

            _spinStopPanel = new CustomSpinStopPanel(startButton);
            RegisterSpinBlock(new SpinStopPresenter(ItemFactory, _spinStopPanel, _spinStopPanel, this, BottomPanelSounds, _eventAggregator));
            // Autospin is registered only when AutospinFeature reports it enabled for this GameId,
            // with that game's autospin values.
            if (_autospinFeature.IsAutospinEnable(GameId))
            {
                RegisterAutospin(new AutoSpinPresenter(ItemFactory, _spinStopPanel, this, _autospinFeature.GetAutospinValues(GameId), _autospinFeature, this, _eventAggregator));
            }
        }

        protected override void OnStart()
        {
            // Handlers are attached before base.OnStart and removed in OnStop, so no event reaches
            // a stopped component.
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreespins;
            base.OnStart();
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreespins;
            base.OnStop();
        }

        private void OnStartFreespins(SpinResponseEx spinResponseEx)
        {
            // Only progressive free spins switch the panel to "wizard". OnEndFreespins has no such
            // check, so every free-spin end sets "emerald" and shows the panel again.
            if (!EnchantedOzUtils.IsProgressiveSpins(spinResponseEx)) return;

            _bottomPanel.PostStateMachineEvent("wizard");
            _eventAggregator.HideBottomPanel.OnNext(Unit.Nothing);
            _eventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
        }

        private void OnEndFreespins(SpinResponseEx spinResponseEx)
        {
            _bottomPanel.PostStateMachineEvent("emerald");
            _eventAggregator.ShowBottomPanel.OnNext(Unit.Nothing);
            _eventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
        }
    }
}
