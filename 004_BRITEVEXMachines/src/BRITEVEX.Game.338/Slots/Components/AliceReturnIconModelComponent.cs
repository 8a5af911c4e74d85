/*
 * Creates this game's icon model in place of the divided model's default, using the configured
 * symbols, the component's name convention and a single empty animation name.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnIconModelComponent : DividedIconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new AliceReturnIconModel(icons, sounds, CreateIconNameConvention(), Params.Symbols, (Evtero.FastString)string.Empty);
        }
    }
}
