/*
 * Sampling filter: nearest, nearest with linear mipmap filtering, or linear.
 */
namespace Evtero.Graphics
{
    public enum TextureFilter
    {
        Nearest,
        NearestMipMapLinear,
        Linear
    }
}
