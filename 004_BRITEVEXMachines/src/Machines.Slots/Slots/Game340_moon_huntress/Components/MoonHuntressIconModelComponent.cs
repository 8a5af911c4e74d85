/*
 * Creates the Moon Huntress icon model using the "icon_" and "anim_" naming convention and the
 * configured symbols, and adds its icon and sound mappings.
 */
using ReelsEngine;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;


namespace BRITEVEX.Machines.Slots.Games.Game340
{
    internal class MoonHuntressIconModelComponent : DividedIconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            MoonHuntressIconModel iconModel = new MoonHuntressIconModel(icons, sounds, new DefaultIconNameConvention("icon_", "anim_"),
                Params.Symbols,
                "");

            // The super symbol uses the scatter's sounds, so both symbols play the same effects.
            iconModel.MapAll(16, 1);
            iconModel.SoundsMapping.Add((int) SymbolIds.SuperSymbolId, (int) SymbolIds.ScatterId);
            return iconModel;
        }
    }
}
