using Evtero.Graphics;

namespace Evtero.Renderers
{
    /// <summary>Shows a whole texture in a box of Size.</summary>
    public class TextureRenderer
    {
        private readonly Graphics.TextureRenderer _renderer = new Graphics.TextureRenderer();

        public Texture2D Texture { get; set; }

        public Size Size { get; set; }

        /// <summary>Where the texture stands across the box when it does not fill it.</summary>
        public HAlignment HorizontalAlignment { get; set; }

        /// <summary>Where the texture stands down the box when it does not fill it.</summary>
        public VAlignment VerticalAlignment { get; set; }

        /// <summary>How the texture is fitted into the box.</summary>
        public StretchMode StretchMode { get; set; }

        /// <summary>Draws the texture into the sprite batch as the older generation's TextureRenderer does.</summary>
        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, ISpriteBatchDrawer spriteBatch)
        {
            _renderer.Texture = Texture;
            _renderer.DimensionSource = StretchMode == StretchMode.None || StretchMode == StretchMode.Center ? DimensionSource.Frame
                : StretchMode == StretchMode.Stretch ? DimensionSource.Size : DimensionSource.ProportionalSize;
            return _renderer.Draw(position, origin, transform, color, Size, spriteBatch);
        }
    }
}
