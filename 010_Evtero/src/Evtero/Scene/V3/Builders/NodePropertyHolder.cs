/*
 * Sets one named member on nodes of a fixed type through a stored setter delegate, after checking
 * the node's type and converting the value to the member type.
 */
using System;

namespace Evtero.Scene.V3.Builders.V3.NodeFunctions
{
    public class NodePropertyHolder
    {
        private readonly Type _nodeType;
        private readonly string _name;
        private readonly Type _valueType;
        private readonly Action<AbstractNode, object> _setter;

        public NodePropertyHolder(Type nodeType, string name, Type valueType, Action<AbstractNode, object> setter)
        {
            _nodeType = nodeType;
            _name = name;
            _valueType = valueType;
            _setter = setter;
        }

        public void SetObject(AbstractNode node, object value)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            if (!_nodeType.IsInstanceOfType(node))
                throw new ArgumentException($"{node.GetType().Name} is not a {_nodeType.Name} (setting '{_name}')", nameof(node));
            // A value not already of the member type goes through Convert.ChangeType with
            // invariant culture, using the underlying type for nullables; for example, "1.5" for a
            // float member becomes 1.5f in any locale. Null is passed straight through.
            if (value != null && !_valueType.IsInstanceOfType(value))
                value = Convert.ChangeType(value, Nullable.GetUnderlyingType(_valueType) ?? _valueType, System.Globalization.CultureInfo.InvariantCulture);
            _setter(node, value);
        }
    }
}
