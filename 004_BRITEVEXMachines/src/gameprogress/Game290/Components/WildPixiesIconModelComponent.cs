/*
 * Creates the Wild Pixies icon model as a LongIconModel. It is built from the icon and sound scene
 * objects, the base component's icon name convention and the configured long icons. It is also
 * passed 40 and a one-element array holding an empty name.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
    internal class WildPixiesIconModelComponent : IconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            var model = new LongIconModel(
                icons, sounds, 
                40, CreateIconNameConvention(), 
                Params.LongIcons, new[] {(FastString)""});
            return model;
        }
    }
}
