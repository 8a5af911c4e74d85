/*
 * Exposes the scene node that represents a scroll element.
 */
using Evtero.Scene.V3;

namespace SYDENOR.Common.UI.ContentScroll
{
    public interface IContentScrollElement
    {
        AbstractNode ViewItem { get; }
    }
}
