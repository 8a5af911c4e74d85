using Evtero.Graphics.States;

namespace Evtero.Graphics
{
    /// <summary>
    /// The states of the graphics device a frame is drawn with (the rasterizer context and the projection), as the
    /// screen debug line reads them; DeviceContext is the one built.
    /// </summary>
    public interface IDeviceContext
    {
        RasterizerContext RasterizerContext { get; }

        ProjectionState ProjectionState { get; }
    }
}
