/*
 * Immutable screen-mode value holding width, height, orientation, stencil bits and a display
 * cutout, with Size built from width and height.
 */
namespace Evtero.Graphics
{
    public struct DisplayMode
    {
        public DisplayMode(int width, int height, ScreenOrientation orientation, int stencilBits)
        {
            Width = width;
            Height = height;
            Orientation = orientation;
            StencilBits = stencilBits;
            Cutout = global::Evtero.Platform.DisplayCutout.None;
        }

        /// <summary>
        /// Runs the four-argument constructor first, which sets Cutout to DisplayCutout.None, and
        /// then replaces Cutout with the given one.
        /// </summary>
        public DisplayMode(int width, int height, ScreenOrientation orientation, int stencilBits, global::Evtero.Platform.DisplayCutout cutout)
            : this(width, height, orientation, stencilBits)
        {
            Cutout = cutout;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public ScreenOrientation Orientation { get; private set; }

        public int StencilBits { get; private set; }

        public global::Evtero.Platform.DisplayCutout Cutout { get; private set; }

        public Size Size
        {
            // A new Size is built from Width and Height on every read.
            get { return new Size(Width, Height); }
        }
    }
}
