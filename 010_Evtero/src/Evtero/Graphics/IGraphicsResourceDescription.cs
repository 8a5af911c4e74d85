namespace Evtero.Graphics
{
    /// <summary>
    /// Describes a graphics resource (a render state, a program...) the device can create.
    /// </summary>
    public interface IGraphicsResourceDescription
    {
    }
}
