/*
 * Computes the inverse of the scale factor that relates a content size to its bounds, with
 * optional clamping and aspect-ratio locking.
 */
namespace Evtero.Graphics
{
    public static class Dimension
    {
        public static Vector2D CalculateInverseScale(this DimensionSource source, DimensionSourceScale sourceScale, Size size, Size bounds)
        {
            // Frame sources and empty bounds get no scaling, so the result is 1 on both axes.
            if (source == DimensionSource.Frame || bounds.Width <= 0 || bounds.Height <= 0)
                return new Vector2D(1f, 1f);

            // Example: size 800x600 in bounds 400x400 gives w = 2 and h = 1.5; with DownOnly, both
            // are clamped to 1.
            var w = Limit(sourceScale, (float)size.Width / bounds.Width);
            var h = Limit(sourceScale, (float)size.Height / bounds.Height);
            if (source == DimensionSource.ProportionalSize)
                w = h = w < h ? w : h;
            // A zero size gives a factor of 0, and so an infinite inverse, unless UpOnly raises
            // the factor to 1.
            return new Vector2D(1f / w, 1f / h);
        }

        /// <summary>
        /// DownOnly caps the factor at 1 and UpOnly raises it to at least 1; any other option
        /// returns the factor unchanged.
        /// </summary>
        private static float Limit(DimensionSourceScale sourceScale, float scale)
        {
            switch (sourceScale)
            {
                case DimensionSourceScale.DownOnly:
                    return scale > 1f ? 1f : scale;
                case DimensionSourceScale.UpOnly:
                    return scale < 1f ? 1f : scale;
                default:
                    return scale;
            }
        }
    }
}
