/*
 * Builds the symbol icon model: several icon ids are pointed at a shared icon index in both the
 * animated and static tables, and then each symbol's complex index is pointed at its plain index
 * for animation.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game327
{
    internal class MoonlightMonstersIconModelComponent : DividedIconModelComponent
    {
        private readonly Dictionary<int, int> _mapping = new Dictionary<int, int>
        {
            { 13, 8 },
            { 18, 8 },
            { 14, 9 },
            { 19, 9 },
            { 15, 10 },
            { 20, 10 },
            { 16, 11 },
            { 21, 11 },
            { 17, 12 },
            { 22, 12 },
            // other icons
            { 25, 2 }
        };

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            var result = new SymbolIconModel(icons, sounds, CreateIconNameConvention(), Params.Symbols, "");
            foreach(var e in _mapping)
            {
                result.AnimatedIconsMapping[e.Key] = e.Value;
                result.StaticIconsMapping[e.Key] = e.Value;
            }
            // Runs after the fixed mapping, so a ComplexIndex equal to one of its keys overrides
            // that key in the animated table only, while the static table keeps the fixed value.
            foreach (var symbol in Params.Symbols)
            {
                result.AnimatedIconsMapping[symbol.ComplexIndex] = symbol.Index;
            }

            return result;
        }
    }
}
