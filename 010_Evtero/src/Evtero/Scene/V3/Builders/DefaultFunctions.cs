/*
 * A static table of NodePropertyMaps keyed by integer, each for one node type; because the table
 * is shared, each map's cached holders are reused by every caller.
 */
using System.Collections.Generic;
using Evtero.Scene.V3.Widgets;

namespace Evtero.Scene.V3.Builders.V3.NodeFunctions
{
    public static class DefaultFunctions
    {
        public static readonly Dictionary<int, NodePropertyMap> PropertyMaps = new Dictionary<int, NodePropertyMap>
        {
            { 17, new NodePropertyMap(typeof(ControlNode)) },
            { 31, new NodePropertyMap(typeof(WidgetNode)) },
            { 38, new NodePropertyMap(typeof(ProgressBarNode)) },
            { 67, new NodePropertyMap(typeof(MultilineBitmapTextNode)) },
        };
    }
}
