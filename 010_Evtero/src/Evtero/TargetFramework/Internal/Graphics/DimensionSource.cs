namespace Evtero.Graphics
{
    public enum DimensionSource
    {
        Frame,
        Size,
        ProportionalSize,

        Model = Size,   // sized as the object's model
    }
}
