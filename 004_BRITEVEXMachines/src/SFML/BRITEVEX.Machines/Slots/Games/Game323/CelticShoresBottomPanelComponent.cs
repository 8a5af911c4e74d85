/*
 * Uses the default bottom panel but supplies a Celtic Shores paytable presenter. The presenter
 * gets the panel's item factory, the panel, its sounds and this component, along with the machines
 * UI factory, the loading overlay factory and the action plan builder's big-video setting.
 */
using Evtero;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game323
{
    class CelticShoresBottomPanelComponent : DefaultBottomPanelComponent
    {
        /// <summary>
        /// Kept here because the presenter is created later, in CreatePaytablePresenter, and needs
        /// these dependencies.
        /// </summary>
        private readonly MachinesUIFactory _machinesUiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly CelticShoresActionPlanBuilderComponent _apbComponent;

        public CelticShoresBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, 
            UIFactory uiFactory, MachinesUIFactory machinesUiFactory, IOverlayFactory loadingOverlayFactory,
            GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature,
            CelticShoresActionPlanBuilderComponent apbComponent) 
            : base(game, betManager, resourceManager, uiFactory, machinesUiFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature)
        {
            _machinesUiFactory = machinesUiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _apbComponent = apbComponent;
        }

        protected override IBottomPanelButtonsPresenter CreatePaytablePresenter()
        {
            // IsBigVideoEnabled is taken from the action plan builder component each time a
            // presenter is created.
            return new CelticShoresPaytablePresenter(ItemFactory, BottomPanel, BottomPanelSounds, this, _machinesUiFactory, _loadingOverlayFactory, _apbComponent.IsBigVideoEnabled);
        }
    }
}
