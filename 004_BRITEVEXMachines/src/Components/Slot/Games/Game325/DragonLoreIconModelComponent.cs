/*
 * Supplies the game's icon model: a DragonLoreFreeFallIconModel built with the name convention,
 * the scatter and wild icons from Params, and animation names "anim1" then "anim0".
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;

namespace BRITEVEX.Machines.Slots.Games.Game325
{
    internal class DragonLoreIconModelComponent : DividedIconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new DragonLoreFreeFallIconModel(icons, sounds, CreateIconNameConvention(), Params.ScatterIcons, Params.WildIcons, "anim1", "anim0");
        }
    }
}
