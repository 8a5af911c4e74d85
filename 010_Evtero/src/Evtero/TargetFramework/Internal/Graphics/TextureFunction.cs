/*
 * Six distinct modes; Mask aliases Modulate, FrontPixel aliases Add, and Decal aliases FrontPixel,
 * which makes it Add as well.
 */
namespace Evtero.Graphics
{
    public enum TextureFunction
    {
        Add,
        Modulate,
        Blend,
        Replace,
        Keep,
        Combine,
        Mask = Modulate,
        FrontPixel = Add,
        Decal = FrontPixel
    }
}
