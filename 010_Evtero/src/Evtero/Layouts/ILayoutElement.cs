/*
 * Contract for an element that exposes a preferred size and a settable placement rectangle.
 */
namespace Evtero.Layouts
{
    public interface ILayoutElement
    {
        Size PrefferedSize { get; }

        Rectangle ElementRect { get; set; }
    }
}
