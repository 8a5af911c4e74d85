/*
 * Vertical alignment; Middle is an alias for Center, and the default value 0 is None.
 */
namespace Evtero.Graphics
{
    public enum VAlignment
    {
        None,
        Top,
        Center,
        Bottom,
        Middle = Center
    }
}
