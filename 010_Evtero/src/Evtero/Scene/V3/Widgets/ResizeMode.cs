namespace Evtero.Scene.V3.Widgets
{
    /// <summary>
    /// How a table sizes a row or column: Fit keeps the default size; Content, AutoResize, Dynamic and Horizontal take
    /// the largest size of its items; UpResize takes that size only where it exceeds the default; Fill spans the viewport;
    /// Polices (older tables) sizes by the items' own size policy, as Content does in V3.
    /// </summary>
    public enum ResizeMode
    {
        Fit,
        Content,
        UpResize,
        AutoResize,
        Dynamic,
        Horizontal,
        Fill,
        Polices,
    }
}
