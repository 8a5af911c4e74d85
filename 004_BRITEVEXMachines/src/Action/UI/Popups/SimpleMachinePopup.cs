/*
 * A popup control with no behavior of its own; it only passes its root node and content manager to
 * UIControlV3.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Contracts;

namespace BRITEVEX.Machines.UI.Popups
{
    [MachinesSceneResource]
    public class SimpleMachinePopup : UIControlV3
    {
        public SimpleMachinePopup(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
        }
    }
}
