/*
 * Builds the icon model for this game's symbols from the icon and sound scenes, the name
 * convention and the configured symbols, with one empty name added, then calls MapAll(1, 0).
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    internal class PeterPanSymbolIconModelComponent : DividedIconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            var model = new PeterPanSymbolIconModel(icons, sounds, CreateIconNameConvention(), Params.Symbols, new[] { (FastString)string.Empty });
            model.MapAll(1, 0);
            return model;
        }
    }
}
