/*
 * Scene helpers that write numeric values into text nodes and look up indexed child components by
 * name pattern.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using Evtero.Ext.Utils;
using Evtero.Components;

namespace BRITEVEX.Machines.Slots.Components.Utils
{
    public static class SceneExtensions
    {
        public static void SetAllItemsValue(this ContainerNode[] items, double[] valueItems)
        {
            // The loop runs over valueItems, so items needs at least as many nodes as there are
            // values.
            for (var i = 0; i < valueItems.Length; i++)
            {
                TextHelpers.ChangeText(items[i], valueItems[i]);
            }
        }

        public static IDictionary<int, T> GetChildrenByPatternAndIndex<T>(this AbstractNode parentNode, string pattern, int[] indexes) where T: GameComponent
        {   
            var result = new Dictionary<int, T>();
            
            for (var i = 0; i < indexes.Length; i++)
            {
                // Each index fills the pattern, so a pattern like "Cell{0}" with index 3 searches
                // breadth-first for "Cell3".
                var value = parentNode.BfSearch<T>(string.Format(pattern, indexes[i]));

                // Children that are not found are left out of the result. A repeated index makes
                // Add throw.
                if (value != null)
                {
                    result.Add(indexes[i], value);
                }
            }
            
            return result;
        }
    }
}
