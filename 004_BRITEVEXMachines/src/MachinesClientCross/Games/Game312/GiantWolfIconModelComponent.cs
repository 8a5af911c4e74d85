/*
 * Builds the Game312 icon model. Sounds are looked up under a sounds/ prefix, and the model
 * receives the column count as its reel count, the scatter icons as its bonus ids and a single
 * empty animation name.
 */
using System;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects.Data;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfIconModelComponent : IconModelComponent
    {
        public override string SoundsPath
        {
            get { return "sounds/" + base.SoundsPath; }
        }

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new GiantWolfIconModel
            (
                icons,
                sounds,
                CreateIconNameConvention(),
                Params.Symbols,
                Params.SlotColumns,
                Params.ScatterIcons,
                (FastString)String.Empty
            );
        }
    }
}
