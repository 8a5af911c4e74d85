/*
 * Supplies the icon model component with a QueenDesertIconModel built from the icon and sound
 * scenes, the inherited name convention, and an empty animation name.
 */
using Evtero.Content;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;


namespace BRITEVEX.Machines.Slots.Games.Game277
{   
    public class QueenDesertIconModelComponent : IconModelComponent
    {
        #region Methods

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new QueenDesertIconModel(icons, sounds, CreateIconNameConvention(), "");
        }

        #endregion
    } 
}
