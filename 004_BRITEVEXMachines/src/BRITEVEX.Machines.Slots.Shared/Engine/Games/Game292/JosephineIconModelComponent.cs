/*
 * Creates the icon model as a JosephineIconModel from the icons and sounds scene objects, the
 * naming convention and the names anim1 then anim0.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game292
{
    public class JosephineIconModelComponent : IconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            var iconModel = new JosephineIconModel(icons, sounds, CreateIconNameConvention(), new FastString [] {"anim1", "anim0"});
            return iconModel;
        }
    }
}
