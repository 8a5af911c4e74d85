/*
 * Exposes rasterizer and projection state for drawing, taken from a RenderSupport.
 */
using Evtero.Graphics.States;

namespace Evtero.Graphics
{
    public class DeviceContext : IDeviceContext
    {
        private readonly RenderSupport _renderSupport;

        public DeviceContext(RenderSupport renderSupport)
        {
            _renderSupport = renderSupport;
        }

        public RasterizerContext RasterizerContext
        {
            get
            {
                // A configured default rasterizer context takes precedence. Otherwise each call
                // builds a new context with scissoring disabled and the device's current viewport.
                if (_renderSupport.DefaultRasterizerContext != null)
                    return _renderSupport.DefaultRasterizerContext;
                Rectangle view = _renderSupport.GraphicsDevice.ViewPort;
                return new RasterizerContext(_renderSupport.RasterizerStatesManager.ScissorDisable)
                {
                    ViewPort = new ViewPort(view.X, view.Y, view.Width, view.Height)
                };
            }
        }

        public ProjectionState ProjectionState
        {
            get { return _renderSupport.DefaultProjectionState; }
        }
    }
}
