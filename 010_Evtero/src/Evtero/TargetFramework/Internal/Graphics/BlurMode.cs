/*
 * Direction of a single blur pass: vertical or horizontal.
 */
namespace Evtero.Graphics
{
    public enum BlurMode
    {
        Vertical,
        Horizontal
    }
}
