/*
 * Creates a highlighting component for a main container node.
 */
using Evtero.Scene.V3;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public interface IHighlightingNodesComponentFactory
    {
        IHighlightingNodesComponent Create(ContainerNode mainContainer);
    }
}
