namespace Evtero.Graphics
{
    public enum DimensionSource
    {
        Frame,
        Size,
        ProportionalSize,
    }
}
