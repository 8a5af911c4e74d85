/*
 * Holds a node's local id and its parent's global id, used to locate nodes.
 */
using Evtero.Scene.V3;
using Evtero.Components;
using Evtero.Scene.V3.Widgets;
using XLog;

namespace SYDENOR.Common.UI
{
    public class NodeFindInfo
    {
        public string LocalId;
        public string ParentGlobalId;
    }
}
