/*
 * How texture coordinates outside the range 0 to 1 are handled: wrap, clamp or mirror.
 */
namespace Evtero.Graphics
{
    public enum TextureAddressMode
    {
        Wrap,
        Clamp,
        Mirror
    }
}
