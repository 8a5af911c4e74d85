/*
 * Supplies the icon model as a CashSlotSymbolIconModel built from the icon and sound nodes, the
 * icon naming convention and the symbols of the first slot params entry.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling
{
    internal class CashSlotIconModelComponent : MultiEngineIconModelComponent
    {
        public CashSlotIconModelComponent(MultiEngineReelConfigComponent configComponent) : base(configComponent)
        {
        }

        protected override IIconModel CreateIconModel(Evtero.Scene.V3.AbstractNode icons, Evtero.Scene.V3.AbstractNode sounds)
        {
            return new CashSlotSymbolIconModel(icons, sounds, 100, CreateIconNameConvention(),
                ConfigComponent.SlotsParams[0].Symbols,
                null, new[]{string.Empty});
        }
    }
}
