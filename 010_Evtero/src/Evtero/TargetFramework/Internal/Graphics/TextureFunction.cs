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
        // The texture masks what is under it: its colour and alpha multiply (MvcUtils' mask-and-glow effect, second texture).
        Mask = Modulate,
        // The texture's pixels lie over what is under it, added to it (MvcUtils' border glow, third texture).
        FrontPixel = Add,
        // The texture is laid over what is under it (V3 MvcUtils' border glow, third texture): drawn as FrontPixel, the
        // default program's extra texture units add or modulate only.
        Decal = FrontPixel
    }
}
