/*
 * Creates the GatorTreasureFireflyNavigator that the three animation components share, giving it
 * scene geometry and callbacks that toggle the bottom panel. Navigator stays unset until
 * OnInitialize runs, so this component must initialize before any animation component builds its
 * actions.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game284
{
    class GatorTreasureFireflyComponent : SlotComponentBase
    {
        readonly MachinesEventAggregator _machinesEventAggregator;

        public GatorTreasureFireflyNavigator Navigator { get; private set; }

        public GatorTreasureFireflyComponent(MachinesEventAggregator machinesEventAggregator)
        {
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            var root = GameEnvironment.RootScene;
            var holder = root.BFSearch<SceneObject>("icons_holder");
            var startReel = holder.BFSearch<SceneObject>("slot_start");
            // Symbol positions are measured from slot_start within the holder. For example, a
            // holder at (100,50) with slot_start at (20,10) gives an offset of (120,60).
            var symbolOFfset = holder.Model.Position + startReel.Model.Position;
            var symbolSize = GameEnvironment.ReelConfig.SymbolSize;
            // These callbacks push Unit.Nothing into the aggregator's panel streams. When they are
            // invoked is up to the navigator.
            System.Action disableBottomPanel = () => _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
            System.Action enableBottomPanel = () => _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
            Navigator = new GatorTreasureFireflyNavigator(root, GameEnvironment.ReelConfig, 
                symbolOFfset, symbolSize, disableBottomPanel, enableBottomPanel);
        }
    }
}
