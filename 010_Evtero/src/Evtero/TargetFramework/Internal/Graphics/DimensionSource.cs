namespace Evtero.Graphics
{
    public enum DimensionSource
    {
        Frame,
        Size,
        ProportionalSize,
        // Stretched to the scene object's model size (BoosterScene fills its background with a downloaded image).
        Model = Size,
        // The frame fitted into the model size keeping its proportions (StandaloneIntroPopup's avatar).
        FramePixelSizeAdjustable = ProportionalSize,
        // Stretched to the size of the container it stands in (MvcUtils' slider container background).
        Container = Size,
        // The sprite frame's own size (the tournament history item's game icon).
        SpriteFrame = Frame,
        // Stretched to the model size (InAppPopup sizes its web image after loading).
        Normal = Size,
    }
}
