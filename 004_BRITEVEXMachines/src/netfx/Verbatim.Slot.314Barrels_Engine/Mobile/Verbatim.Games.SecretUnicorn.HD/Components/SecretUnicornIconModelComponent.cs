/*
 * Makes the icon model component build a SecretUnicornIconModel from the icons and sounds scene
 * objects, the base class's icon name convention and an empty string argument.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Domains;
using BRITEVEX.Machines.Slots.Games.Common.Components;

namespace BRITEVEX.Machines.Slots.Games.Game304
{
    // ReSharper disable once InconsistentNaming
    internal class SecretUnicornIconModelComponent : IconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new SecretUnicornIconModel(icons, sounds, CreateIconNameConvention(), "");
        }
    }
}
