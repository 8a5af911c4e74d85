/*
 * Exposes a device's current rasterizer context and projection state.
 */
using Evtero.Graphics.States;

namespace Evtero.Graphics
{
    public interface IDeviceContext
    {
        RasterizerContext RasterizerContext { get; }

        ProjectionState ProjectionState { get; }
    }
}
