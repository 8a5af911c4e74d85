/*
 * Supplies an AnticipationIconModel for icon index 1 with an empty animation name.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game278
{
    class CasinoCaperAnticipatorIconModelComponent : IconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new AnticipationIconModel(1, icons, sounds, CreateIconNameConvention(), "");
        }
    }
}
