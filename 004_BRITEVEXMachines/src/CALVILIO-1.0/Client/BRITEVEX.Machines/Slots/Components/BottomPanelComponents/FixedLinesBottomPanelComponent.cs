/*
 * Configures the bottom panel for fixed-line machines. All the dependencies are handed unchanged
 * to DefaultBottomPanelComponent, and only the set of bet blocks is replaced.
 */
namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    using Evtero;
    using SYDENOR.Common.Resources;
    using BRITEVEX.Machines.Slots.Components.Autospins;
    using BRITEVEX.Machines.UI;
    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Common.Model;
    using BRITEVEX.Shared.Common.Views.Overlays;
	using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;

    public class FixedLinesBottomPanelComponent : DefaultBottomPanelComponent
    {
        public FixedLinesBottomPanelComponent(Game game, BetManager betManager,
            ResourceManager resourceManager, UIFactory uiFactory, MachinesUIFactory machinesUiFactory,
            IOverlayFactory loadingOverlayFactory, GameSession gameSession, MachinesEventAggregator machinesEventAggregator, 
			AutospinFeature autospinFeature)
            : base(game, betManager, resourceManager, uiFactory, machinesUiFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature)
        {
        }

        /// <summary>
        /// Registers three blocks in order: a bet-changing presenter that gets the item factory and
        /// panel sounds, then presenters for lines info and bet info, which share only the panel
        /// and the bet manager.
        /// </summary>
        protected override void RegisterBetBlocks()
        {
            this.RegisterBlock(new ChangingBetPresenter(ItemFactory, BottomPanel, _betManager, BottomPanelSounds));
            this.RegisterBlock(new ShowLinesInfoPresenter(BottomPanel, _betManager));
            this.RegisterBlock(new ShowBetInfoPresenter(BottomPanel, _betManager));
        }
    }
}
