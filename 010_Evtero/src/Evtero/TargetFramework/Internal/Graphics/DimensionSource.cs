/*
 * Only three distinct values exist, Frame 0, Size 1 and ProportionalSize 2; every other member is
 * an alias that shares one of these values.
 */
namespace Evtero.Graphics
{
    public enum DimensionSource
    {
        Frame,
        Size,
        ProportionalSize,
        Model = Size,
        FramePixelSizeAdjustable = ProportionalSize,
        Container = Size,
        SpriteFrame = Frame,
        Normal = Size,
    }
}
