/*
 * Horizontal alignment; Near is an alias for Left, and the default value 0 is None.
 */
namespace Evtero.Graphics
{
    public enum HAlignment
    {
        None,
        Left,
        Center,
        Right,
        Near = Left
    }
}
