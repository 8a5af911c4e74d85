/*
 * Loads sounds under a sounds/ prefix of the base path. Icons are wrapped in a MultiBonusIconModel
 * with the default name convention and an empty animation name.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game269
{
    class TalesAndFablesIconModelComponent : IconModelComponent
    {
        public override string SoundsPath { get { return "sounds/" + base.SoundsPath; } }

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new MultiBonusIconModel(icons, sounds, CreateIconNameConvention(), new FastString(""));
        }
    }
}
