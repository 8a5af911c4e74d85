/*
 * Facelift bottom panel that supplies its own max bet tooltip, built from the scene node named
 * max_bet_tooltip. Through InitData it can switch to a multiplier presenter factory. The default
 * factory's CreateMaxBetTooltipBlock reads the tooltip through GetMaxBetTooltip.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene.V3;
using Newtonsoft.Json;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using EventBus;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    internal class FaceliftMaxBetTooltipMultiplierBottomPanelComponent : FaceliftBottomPanelComponent, IFeatureCore
    {
        private IMaxBetTooltip _tooltip;

        public FaceliftMaxBetTooltipMultiplierBottomPanelComponent(Game game, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider, MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher, AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet)
            : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator, eventBusPublisher, autospinFeature, compositeTotalBet)
        {

        }

        /// <summary>
        /// The tooltip is created before base initialization, so GetMaxBetTooltip already returns
        /// it if that initialization asks for it.
        /// </summary>
        protected override void OnInitialize()
        {
            var rootScene = GameEnvironment.RootScene;
            _tooltip = new CustomMaxBetTooltip(rootScene.BfSearch<ControlNode>("max_bet_tooltip"));       

            base.OnInitialize();
        }

        public override IMaxBetTooltip GetMaxBetTooltip()
        {
            return _tooltip;
        }

        /// <summary>
        /// Ignores null or single-entry data. When "CustomPresentFactory" is present, only its key
        /// matters, and "PresenterParams" must hold a JSON object string that becomes the factory's
        /// parameters. "WaysCount" defaults to 1024, so {CustomPresentFactory, PresenterParams}
        /// gives a 1024-way factory.
        /// </summary>
        public void InitData(Dictionary<string, object> data)
        {
            if (data == null || data.Count <= 1)
            {
                return;
            }
           
            if (data.ContainsKey("CustomPresentFactory"))
            {
                PresenterFactory = new MultiplierFaceliftBottomPanelPresenterFactory(data.ContainsKey("WaysCount") ? System.Convert.ToInt32(data["WaysCount"]) : 1024, JsonConvert.DeserializeObject<Dictionary<string, object>>(data["PresenterParams"].ToString()));
            }
        }
    }
}
