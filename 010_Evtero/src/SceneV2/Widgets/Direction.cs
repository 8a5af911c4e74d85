/*
 * Enumerates the horizontal and vertical axes for widgets in this namespace.
 */
namespace Evtero.SceneV2.Widgets
{
    public enum Direction
    {
        Horizontal,
        Vertical
    }
}
