using Evtero.Graphics;
using Evtero.Sprite;

namespace Evtero.Renderers
{
    /// <summary>
    /// Shows one frame of a sprite frame sheet in a box of Size, placed by StretchMode and the alignments.
    /// </summary>
    public class SpriteRenderer : AbstractSpriteRenderer
    {
        private readonly Graphics.Sprite _sprite = new Graphics.Sprite();

        public Size Size { get; set; }

        public StretchMode StretchMode { get; set; }

        public HAlignment HorizontalAlignment { get; set; }

        public VAlignment VerticalAlignment { get; set; }

        /// <summary>Whether the stretch may scale the sprite up, down or both (Both unless set).</summary>
        public StretchDirection StretchDirection { get; set; }

        /// <summary>Whether what falls outside the Size box is cut off.</summary>
        public bool ClipToBounds { get; set; }

        /// <summary>Draws the frame into the sprite batch as the older generation's Sprite does (None and Center: its own size).</summary>
        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, ISpriteBatchDrawer spriteBatch)
        {
            _sprite.SpriteFrameSheet = SpriteFrameSheet;
            _sprite.Frame = Frame;
            _sprite.HorizontalAlignment = HorizontalAlignment;
            _sprite.VerticalAlignment = VerticalAlignment;
            _sprite.DimensionSource = StretchMode == StretchMode.None || StretchMode == StretchMode.Center ? DimensionSource.Frame
                : StretchMode == StretchMode.Stretch ? DimensionSource.Size : DimensionSource.ProportionalSize;
            _sprite.DimensionSourceScale = StretchDirection == StretchDirection.Both ? DimensionSourceScale.Both
                : StretchDirection == StretchDirection.UpOnly ? DimensionSourceScale.UpOnly : DimensionSourceScale.DownOnly;
            return _sprite.Draw(position, origin, transform, color, Size, spriteBatch);
        }
    }
}
