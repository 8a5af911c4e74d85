/*
 * Puts a game-specific bottom panel of type T on screen during free spins, and wires spin/stop
 * handling and optional autospin handling to a spin button found in the scene. OnInitialize builds
 * the custom panel and the spin-stop panel before registering presenters, because both presenters
 * and ClickProvider read _spinStopPanel. OnStart subscribes to the slot state's general free-spin
 * start and stop, and OnStop unsubscribes. Free-spin start shows the custom panel, hides the
 * shared bottom panel and disables the cheat area through aggregator events; free-spin end
 * reverses all three.
 */
#region

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.UI.Panels;
using Evtero.Ext;

#endregion

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    /// <summary>
    /// It uses more strict contract for bottom panel instead of IBottomPanel.
    /// As result abstract component is separated from the default because we can't share the same Presenter items.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    abstract class AbstractCustomBottomPanelComponent<T>: DefaultBottomPanelComponent where T: ICustomBottomPanel
    {
        protected const string FsPanelName = "fs_panel";
        protected const string SpinBtnName = "spin_button";
        private readonly MachinesEventAggregator _aggregator;
        private readonly AutospinFeature _autospinFeature;
        private CustomSpinStopPanel _spinStopPanel;
        public T BottomPanel { get; private set; }

        /// <summary>
        /// Returns null until OnInitialize has assigned _spinStopPanel.
        /// </summary>
        protected override ISpinStopClickProvider ClickProvider => _spinStopPanel;

        protected abstract T CreateBottomPanel();

        protected AbstractCustomBottomPanelComponent(MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) : base(machinesEventAggregator)
        {
            _aggregator = machinesEventAggregator;
            _autospinFeature = autospinFeature;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            BottomPanel = CreateBottomPanel();
            _spinStopPanel = CreateSpinStopPanel();
            // The one spin-stop panel fills two constructor slots, so spin and stop clicks come
            // from the same button.
            RegisterSpinBlock(new SpinStopPresenter(ItemFactory, _spinStopPanel, _spinStopPanel, this, BottomPanelSounds, _aggregator));
            // Autospin is registered only for games where the feature reports it enabled, using
            // that game's own autospin values.
            if (_autospinFeature.IsAutospinEnable(GameId))
            {
                RegisterAutospin(new AutoSpinPresenter(ItemFactory, _spinStopPanel, this, _autospinFeature.GetAutospinValues(GameId), _autospinFeature, _aggregator, GameEnvironment.SlotState));
            }
        }

        protected override void OnStart()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnEndFreespins;
            base.OnStart();
        }

        protected override void OnStop()
        {
            // Removes exactly the handlers added in OnStart, so free-spin changes after a stop no
            // longer toggle the panels.
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnEndFreespins;
            base.OnStop();
        }

        protected virtual void OnStartFreespins(SpinResponseEx current)
        {
            BottomPanel.Show();
            _aggregator.HideBottomPanel.Raise();
            _aggregator.DisableCheatArea.Raise();
        }

        protected virtual void OnEndFreespins(SpinResponseEx spinResponseEx)
        {
            BottomPanel.Hide();
            _aggregator.ShowBottomPanel.Raise();
            _aggregator.EnableChaetArea.Raise();
        }

        /// <summary>
        /// These are empty, so base-class show and hide calls have no effect; visibility follows
        /// only the free-spin handlers.
        /// </summary>
        protected override void Show() { }
        protected override void Hide() {}

        protected virtual CustomSpinStopPanel CreateSpinStopPanel()
        {
            // Searches the root scene breadth-first for the node named spin_button; override to
            // bind a different control.
            return new CustomSpinStopPanel(GameEnvironment.RootScene.BfSearch<Evtero.Scene.V3.Widgets.ButtonNode>(SpinBtnName));
        }
    }
}
