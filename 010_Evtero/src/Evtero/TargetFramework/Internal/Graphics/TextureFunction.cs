namespace Evtero.Graphics
{
    public enum TextureFunction
    {
        Add,
        Modulate,
        Blend,
        Replace,
        Keep,
        Combine
    }
}
