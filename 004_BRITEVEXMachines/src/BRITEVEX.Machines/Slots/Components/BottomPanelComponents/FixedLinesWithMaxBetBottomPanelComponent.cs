/*
 * Bottom panel that works like the default one, except that its bet blocks use FixedLinesPresenter
 * where the default uses ChangingLinesPresenter. All other presenters, events and visibility
 * handling are inherited.
 */
using Game = Evtero.Game;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    public class FixedLinesWithMaxBetBottomPanelComponent : DefaultBottomPanelComponent
    {
        public FixedLinesWithMaxBetBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager,
            UIFactory uiFactory, MachinesUIFactory machinesUiFactory, IOverlayFactory loadingOverlayFactory,
            GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) :
            base(game, betManager, resourceManager, uiFactory, machinesUiFactory, loadingOverlayFactory,
                gameSession, machinesEventAggregator, autospinFeature) { }

        /// <summary>
        /// Replaces the base set entirely. FixedLinesPresenter comes first and ChangingBetPresenter
        /// second, the reverse of the default order, and the same two info presenters follow.
        /// </summary>
        protected override void RegisterBetBlocks()
        {
            RegisterBlock(new FixedLinesPresenter(ItemFactory, BottomPanel, _betManager, BottomPanelSounds));
            RegisterBlock(new ChangingBetPresenter(ItemFactory, BottomPanel, _betManager, BottomPanelSounds));
            RegisterBlock(new ShowLinesInfoPresenter(BottomPanel, _betManager));
            RegisterBlock(new ShowBetInfoPresenter(BottomPanel, _betManager));
        }
    }
}
