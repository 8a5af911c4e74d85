/*
 * Customises the scatter bottom panel by adding a skip-button presenter once the base panel has
 * initialised, and by supplying its own total-win presenter in place of the base one.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Components.Autospins;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    public class RiverBoatScatterBottomPanelComponent : ScatterBottomPanelComponent
    {
        /// <summary>
        /// Keeps the aggregator passed to the constructor so that OnInitialize can hand it to the
        /// skip-button presenter.
        /// </summary>
        private readonly MachinesEventAggregator _aggregator;

        public SkipButtonPresenter SkipButtonPresenter;

        public RiverBoatScatterBottomPanelComponent(
            Evtero.Game game,
            BetManager betManager,
            SYDENOR.Common.Resources.ResourceManager resourceManager,
            BRITEVEX.Shared.UIFactory uiFactory,
            BRITEVEX.Machines.UI.MachinesUIFactory machinesUiFactory,
            BRITEVEX.Shared.Common.Views.Overlays.IOverlayFactory loadingOverlayFactory,
            BRITEVEX.Shared.Common.Model.GameSession gameSession,
            MachinesEventAggregator machinesEventAggregator,
            AutospinFeature autospinFeature)
            : base(game, betManager, resourceManager, uiFactory, machinesUiFactory, loadingOverlayFactory, gameSession,
                machinesEventAggregator, autospinFeature)
        {
            _aggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Runs after base initialisation and passes BottomPanel as both of the presenter's
            // first two arguments.
            SkipButtonPresenter = new SkipButtonPresenter(BottomPanel, BottomPanel, _aggregator);
        }

        /// <summary>
        /// The replacement presenter also receives the panel's FramePulse and the bet manager.
        /// </summary>
        protected override ShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            return new RiverBoatShowTotalWinInfoPresenter(BottomPanel, this, BottomPanel.FramePulse, _betManager);
        }
    }
}
