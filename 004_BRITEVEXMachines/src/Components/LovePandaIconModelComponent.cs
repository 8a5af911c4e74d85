/*
 * Reads icons and sounds under icons/ and sounds/ prefixes of the base paths. It builds a
 * LovePandaIconModel with an empty animation name, the slot column count and the anticipation
 * icons from the game config.
 */
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero.Scene;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game265
{
    class LovePandaIconModelComponent : SeparateAnticipationIconModelComponent
    {
        public override string IconsPath { get { return "icons/" + base.IconsPath; } }

        public override string SoundsPath { get { return "sounds/" + base.SoundsPath; } }

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new LovePandaIconModel(icons, sounds, CreateIconNameConvention(), new FastString(string.Empty),
                Params.SlotColumns, GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);
        }
    }
}
