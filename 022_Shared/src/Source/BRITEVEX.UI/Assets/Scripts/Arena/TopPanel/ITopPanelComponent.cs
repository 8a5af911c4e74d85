/*
 * Top panel component contract keyed by a TopPanelComponentKey, whose only value is Trivia, and
 * initialized with a view context, a canvas node and a container node.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Arena.TopPanel
{
    public interface ITopPanelComponent
    {
        TopPanelComponentKey Key { get; }

        void Initialize(IViewContext viewContext, ContainerNode canvas, ContainerNode container);
    }

    public enum TopPanelComponentKey
    {
        Trivia
    }
}
