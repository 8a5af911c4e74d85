using System.Collections.Generic;
using Evtero.Scene.V3.Widgets;

namespace Evtero.Scene.V3.Builders.V3.NodeFunctions
{
    /// <summary>
    /// The settable properties of the V3 node kinds, by the art format's node type id (the ids ArtEngine's SetValueExec
    /// names: 17 ControlNode, 31 WidgetNode, 38 the progress node, 67 MultilineBitmapTextNode).
    /// </summary>
    public static class DefaultFunctions
    {
        public static readonly Dictionary<int, NodePropertyMap> PropertyMaps = new Dictionary<int, NodePropertyMap>
        {
            { 17, new NodePropertyMap(typeof(ControlNode)) },
            { 31, new NodePropertyMap(typeof(WidgetNode)) },
            // the art's "ProgressNode": V3's progress node is ProgressBarNode
            { 38, new NodePropertyMap(typeof(ProgressBarNode)) },
            { 67, new NodePropertyMap(typeof(MultilineBitmapTextNode)) },
        };
    }
}
