/*
 * Plugs SpookySchoolIconModel into the icon model component, passing an empty animation name and
 * the configured reel count so the model builds one entry per reel.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game35
{
    internal class SpookySchoolIconModelComponent : IconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new SpookySchoolIconModel(icons, sounds, CreateIconNameConvention(), FastString.Empty,
                GameEnvironment.ReelConfig.ReelCount);
        }
    }
}
