/*
 * Draws a texture. Each call copies the texture, the alignment and the stretch mode, mapped to a
 * dimension source, into one reused Graphics.TextureRenderer, then delegates the drawing with
 * Size.
 */
using Evtero.Graphics;

namespace Evtero.Renderers
{
    public class TextureRenderer
    {
        private readonly Graphics.TextureRenderer _renderer = new Graphics.TextureRenderer();

        public Texture2D Texture { get; set; }

        public Size Size { get; set; }

        public HAlignment HorizontalAlignment { get; set; }

        public VAlignment VerticalAlignment { get; set; }

        public StretchMode StretchMode { get; set; }

        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, ISpriteBatchDrawer spriteBatch)
        {
            _renderer.Texture = Texture;
            // Stretch draws at Size, None and Center use the Frame source, and the other modes
            // draw proportionally.
            _renderer.DimensionSource = StretchMode.ToDimensionSource();
            _renderer.HorizontalAlignment = HorizontalAlignment;
            _renderer.VerticalAlignment = VerticalAlignment;
            return _renderer.Draw(position, origin, transform, color, Size, spriteBatch);
        }
    }
}
