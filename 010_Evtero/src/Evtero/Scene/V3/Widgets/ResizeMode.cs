/*
 * Sizing modes that TableNode's row and column series read.
 */
namespace Evtero.Scene.V3.Widgets
{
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
