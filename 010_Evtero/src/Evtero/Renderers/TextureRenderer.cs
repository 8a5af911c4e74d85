using Evtero.Graphics;

namespace Evtero.Renderers
{
    /// <summary>Shows a whole texture in a box of Size. Keeps that state; draws no pixels (a stand-in for the GL renderer).</summary>
    public class TextureRenderer
    {
        public Texture2D Texture { get; set; }

        public Size Size { get; set; }
    }
}
