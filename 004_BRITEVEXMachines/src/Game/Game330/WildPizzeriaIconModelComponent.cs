/*
 * Makes this game's icon model the Wild Pizzeria model, which reworks the sticky wild's actions,
 * and passes it an empty animation name.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game330
{
    internal class WildPizzeriaIconModelComponent : IconModelComponent
    {
        protected override ReelsEngine.IIconModel CreateIconModel(Evtero.Scene.SceneObject icons, Evtero.Scene.SceneObject sounds)
        {
            return new WildPizzeriaIconModel(icons, sounds, CreateIconNameConvention(), string.Empty);
        }
    }
}
