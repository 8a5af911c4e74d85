/*
 * Abstract Texture2D subtype that adds no state or behaviour; its constructor hands every argument
 * straight to Texture2D.
 */
namespace Evtero.Graphics
{
    public abstract class RenderTarget2D : Texture2D
    {
        #region Initialization

        protected RenderTarget2D(IGraphicsDevice device, SurfaceFormat format, int width, int height, bool premultipliedAlpha) :
            base(device, format, width, height, premultipliedAlpha)
        {
        }

        #endregion
    }
}
