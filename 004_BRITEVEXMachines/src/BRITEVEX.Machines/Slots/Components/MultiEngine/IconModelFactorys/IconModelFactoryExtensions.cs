/*
 * Lets callers pass scene objects instead of nodes. The extension wraps icons and sounds with
 * SceneObjectNode.AsNode and forwards everything to the factory's node-based Create.
 */
using System.Collections.Generic;
using Evtero.Scene;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public static class IconModelFactoryExtensions
    {
        public static IIconModel Create(this IIconModelFactory factory, List<Symbol> symbols, List<LongIcon> longIcons,
            SceneObject icons, SceneObject sounds)
        {
            return factory.Create(symbols, longIcons, SceneObjectNode.AsNode(icons), SceneObjectNode.AsNode(sounds));
        }
    }
}
