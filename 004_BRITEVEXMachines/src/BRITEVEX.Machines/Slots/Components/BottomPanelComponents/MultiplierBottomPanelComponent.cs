/*
 * Default bottom panel whose bet area works with a multiplier instead of the base bet blocks: a
 * control that changes the multiplier, a multiplier display and a coins display.
 */
using Evtero;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    public class MultiplierBottomPanelComponent : DefaultBottomPanelComponent
    {
        public MultiplierBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) : base(game, betManager, resourceManager, uiFactory, machinesUIFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature)
        {
        }

        protected override void RegisterBetBlocks()
        {
            // Base RegisterBetBlocks is not called, so these three are the only bet blocks;
            // BottomPanel serves as the view for each.
            RegisterBlock(new ChangingMultiplierPresenter(ItemFactory, BottomPanel, _betManager, BottomPanelSounds));
            RegisterBlock(new ShowMultiplierInfoPresenter(BottomPanel, _betManager));
            // The coins display is written once at creation, so only the multiplier display
            // follows later changes.
            RegisterBlock(new ShowCoinsInfoPresenter(BottomPanel, _betManager));
        }
    }
}
