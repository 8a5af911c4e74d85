/*
 * Supplies the Game315 icon model: the overridden factory builds a SymbolIconModel from the icon
 * and sound scene objects, the inherited name convention and the configured symbols.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game315
{
    /// <summary>
    /// Компонент, который строит логическую модель иконок.
    /// </summary>
    internal class LuckyDerbyLongIconModelComponent : DividedIconModelComponent
    {
        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            return new SymbolIconModel(icons, sounds, CreateIconNameConvention(), Params.Symbols, new FastString[] { "" });
        }
    }
}
