namespace Evtero.Renderers
{
    /// <summary>How a sprite fills its renderer's Size.</summary>
    public enum StretchMode
    {
        None,
        Stretch,
        Center,
        Fit,
        Uniform,
        Expand,
        RepeatXY,
    }
}
