/*
 * Builds the long-icon model for the game's icons and sounds, then applies each entry of a fixed
 * table of icon-id pairs to it through MapAll before returning it.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    internal class BrewfestLongIconModelComponent : IconModelComponent
    {
        /// <summary>
        /// Each key is passed to MapAll together with its value; a duplicate key here would throw
        /// when the field initializer runs.
        /// </summary>
        private readonly Dictionary<int, int> _mapping = new Dictionary<int, int>
        {
            {3, 2},
            {103, 2},
            {13, 1}
        };

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            var model = new LongIconModel(icons, sounds, 37, CreateIconNameConvention(), Params.LongIcons, new FastString[] {""});
            foreach (KeyValuePair<int, int> kvp in _mapping)
            {
                model.MapAll(kvp.Key, kvp.Value);
            }

            return model;
        }
    }
}
