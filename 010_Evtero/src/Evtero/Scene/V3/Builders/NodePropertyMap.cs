/*
 * Resolves member names on one node type to NodePropertyHolders by reflection and caches each
 * holder by name, so the reflection lookup runs once per name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Evtero.Scene.V3.Builders.V3.NodeFunctions
{
    public class NodePropertyMap
    {
        private readonly Type _nodeType;
        private readonly Dictionary<string, NodePropertyHolder> _holders = new Dictionary<string, NodePropertyHolder>();

        public NodePropertyMap(Type nodeType)
        {
            _nodeType = nodeType;
        }

        public NodePropertyHolder GetPropertyHolder(string name)
        {
            NodePropertyHolder holder;
            if (_holders.TryGetValue(name, out holder))
                return holder;

            // A public instance property with a public setter is used first; otherwise a public
            // non-readonly instance field is used. A name that matches neither throws
            // ArgumentException and nothing is cached for it.
            var property = _nodeType.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite && property.GetSetMethod() != null)
                holder = new NodePropertyHolder(_nodeType, name, property.PropertyType, (node, value) => property.SetValue(node, value));
            else
            {
                var field = _nodeType.GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (field == null || field.IsInitOnly)
                    throw new ArgumentException($"{_nodeType.Name} has no settable property '{name}'", nameof(name));
                holder = new NodePropertyHolder(_nodeType, name, field.FieldType, (node, value) => field.SetValue(node, value));
            }

            // Only successfully resolved names are stored, and later calls return the same holder.
            _holders[name] = holder;
            return holder;
        }
    }
}
