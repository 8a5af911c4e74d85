/*
 * Loads the game's icons from a fixed scene path and wraps them in a long-icon model.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Game313
{
    using Evtero;

    internal class WildSeasonsIconModelComponent : IconModelComponent
    {
        public override string IconsPath
        {
            get { return "icons/icons.object"; }
        }

        /// <summary>
        /// The single empty animation name matches the empty-named icon action that the action plan
        /// builder looks up and starts.
        /// </summary>
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new LongIconModel(icons, sounds, 80, CreateIconNameConvention(), Params.LongIcons, new FastString[] { string.Empty });
        }
    }
}
