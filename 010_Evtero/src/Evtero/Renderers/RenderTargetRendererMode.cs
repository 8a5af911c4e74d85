namespace Evtero.Renderers
{
    /// <summary>When a render target renderer draws: Dynamic every frame; the others once, and again after Invalidate.</summary>
    public enum RenderTargetRendererMode
    {
        Static,
        Dynamic,
        ReusableRenderTarget,
        TextureUpdate,
        Size,
    }
}
