namespace Evtero.Renderers
{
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
