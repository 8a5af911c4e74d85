/*
 * Default bottom panel whose max-bet tooltip is a CustomMaxBetTooltip built from the scene object
 * named "max_bet_tooltip", found with BFSearch from the root scene.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    class CustomMaxBetTooltipDefaultBottomPanelComponent : DefaultBottomPanelComponent
    {
        private IMaxBetTooltip _tooltip;

        public CustomMaxBetTooltipDefaultBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory,
            MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession,
            MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) : base(game, betManager, resourceManager, uiFactory, machinesUIFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature)
        {
        }

        protected override void OnInitialize()
        {
            SceneObject scene = GameEnvironment.RootScene;
            // Built before base.OnInitialize, so GetMaxBetTooltip already returns it if base
            // initialization asks for it; before OnInitialize it returns null.
            _tooltip = new CustomMaxBetTooltip(scene.BFSearch<SceneObject>("max_bet_tooltip"));
            base.OnInitialize();
        }

        /// <summary>
        /// Overrides the base lookup so every caller of GetMaxBetTooltip gets the custom tooltip.
        /// </summary>
        internal override IMaxBetTooltip GetMaxBetTooltip()
        {
            return _tooltip;
        }
    }
}
