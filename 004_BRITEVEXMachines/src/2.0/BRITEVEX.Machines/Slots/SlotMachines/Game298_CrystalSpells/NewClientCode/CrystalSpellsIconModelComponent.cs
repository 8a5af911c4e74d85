/*
 * Supplies the Crystal Spells icon model, passing the animation names anim1 and anim0 in that
 * order.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game298
{
    internal class CrystalSpellsIconModelComponent : IconModelComponent
    {
        protected override ReelsEngine.IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new CrystalSpellsIconModel(icons, sounds, CreateIconNameConvention(), In.A.String("anim1"), In.A.String("anim0"));
        }
    }
}
