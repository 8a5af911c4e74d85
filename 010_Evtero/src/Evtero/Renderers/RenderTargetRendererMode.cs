/*
 * Render modes; BlurTextureRenderer re-renders on every call in Dynamic mode.
 */
namespace Evtero.Renderers
{
    public enum RenderTargetRendererMode
    {
        Static,
        Dynamic,
        ReusableRenderTarget,
        TextureUpdate,
        Size,
    }
}
