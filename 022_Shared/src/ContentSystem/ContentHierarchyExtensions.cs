/*
 * Flattens a ContentHierarchy into a map from node path to content manager and wraps it in a
 * ResourceHierarchyHolder, together with the root's manager and the hierarchy's Dispose as its
 * release action.
 */
using System.Collections.Generic;
using Evtero.Content;
using SYDENOR.Common.Resources;

namespace ContentSystem
{
    public static class ContentHierarchyExtensions
    {
        public static ResourceHierarchyHolder ToResourceHierarchyHolder(this ContentHierarchy hierarchy)
        {
            var map = new Dictionary<string, IHierarchicContentManager>();
            AddToMap(hierarchy.Root, map);
            return new ResourceHierarchyHolder(map, hierarchy.Root.ContentManager, hierarchy.Dispose);
        }

        private static void AddToMap(ContentNode node, Dictionary<string, IHierarchicContentManager> map)
        {
            // Nodes without a manager or a path are left out of the map, but their children are
            // still visited. For a repeated path, the first node reached in pre-order from the
            // root is kept.
            if (node.ContentManager != null && node.Path != null && !map.ContainsKey(node.Path))
                map.Add(node.Path, node.ContentManager);
            foreach (var child in node.Children)
                AddToMap(child, map);
        }
    }
}
