/*
 * Supplies the ChiliLoco icon model, loading icons from a fixed path and building it with an empty
 * animation name, the configured scatter icons and one scatter wrapper per slot column.
 */
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game303
{
    internal class ChiliLocoIconModelComponent : IconModelComponent
    {
        public override string IconsPath
        {
            get { return @"icons/icons.object"; }
        }

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new ChiliLocoIconModel(icons, sounds, CreateIconNameConvention(), string.Empty, Params.ScatterIcons, Params.SlotColumns);
        }
    }
}
