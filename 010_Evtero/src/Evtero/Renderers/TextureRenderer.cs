using Evtero.Graphics;

namespace Evtero.Renderers
{
    /// <summary>Shows a whole texture in a box of Size. Keeps that state; draws no pixels (a stand-in for the GL renderer).</summary>
    public class TextureRenderer
    {
        public Texture2D Texture { get; set; }

        public Size Size { get; set; }

        /// <summary>Where the texture stands across the box when it does not fill it (kept; the stand-in draws nothing).</summary>
        public HAlignment HorizontalAlignment { get; set; }

        /// <summary>Where the texture stands down the box when it does not fill it.</summary>
        public VAlignment VerticalAlignment { get; set; }

        /// <summary>How the texture is fitted into the box.</summary>
        public StretchMode StretchMode { get; set; }
    }
}
