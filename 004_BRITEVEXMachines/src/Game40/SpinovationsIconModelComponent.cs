/*
 * Gives the divided icon-model component a SpinovationsIconModel built from the icon and sound
 * scene objects, the icon name convention, an empty FastString and the configured reel count.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game40.IconModels;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Shared.Controllers.Events;

namespace BRITEVEX.Machines.Slots.Games.Game40
{
    internal class SpinovationsIconModelComponent : DividedIconModelComponent
    {
        protected override ReelsEngine.IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new SpinovationsIconModel(icons, sounds, CreateIconNameConvention(), (FastString)string.Empty, GameEnvironment.ReelConfig.ReelCount);
        }
    }
}
