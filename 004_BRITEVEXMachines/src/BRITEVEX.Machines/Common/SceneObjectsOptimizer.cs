/*
 * Declares an extension method over sequences of scene nodes that takes an optional root node.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common 
{
    public static class SceneObjectsOptimizer 
    {
        public static void RemoveDuplicatedDecoders(this IEnumerable<AbstractNode> objects, AbstractNode root = null)
        {
        }
    }
}
