/*
 * Stretch modes for sprite and texture renderers, and their mapping to a Graphics dimension
 * source.
 */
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

    internal static class StretchModeExtensions
    {
        public static Graphics.DimensionSource ToDimensionSource(this StretchMode stretchMode)
        {
            // None and Center use the frame size, Stretch uses the target size, and all other
            // modes use proportional size.
            return stretchMode == StretchMode.None || stretchMode == StretchMode.Center ? Graphics.DimensionSource.Frame
                : stretchMode == StretchMode.Stretch ? Graphics.DimensionSource.Size : Graphics.DimensionSource.ProportionalSize;
        }
    }
}
