/*
 * Draws a sprite frame. Each call copies this renderer's sheet, frame, alignment and stretch
 * settings into one reused Graphics.Sprite, then delegates the drawing with Size.
 */
using Evtero.Graphics;

namespace Evtero.Renderers
{
    public class SpriteRenderer : AbstractSpriteRenderer
    {
        /// <summary>
        /// Shared by all Draw calls of this instance; each call first overwrites the settings it
        /// uses.
        /// </summary>
        private readonly Graphics.Sprite _sprite = new Graphics.Sprite();

        public Size Size { get; set; }

        public StretchMode StretchMode { get; set; }

        public HAlignment HorizontalAlignment { get; set; }

        public VAlignment VerticalAlignment { get; set; }

        public StretchDirection StretchDirection { get; set; }

        public bool ClipToBounds { get; set; }

        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, ISpriteBatchDrawer spriteBatch)
        {
            _sprite.SpriteFrameSheet = SpriteFrameSheet;
            _sprite.Frame = Frame;
            _sprite.HorizontalAlignment = HorizontalAlignment;
            _sprite.VerticalAlignment = VerticalAlignment;
            _sprite.DimensionSource = StretchMode.ToDimensionSource();
            // Both and UpOnly keep their names; every other value, DownOnly included, becomes
            // DownOnly.
            _sprite.DimensionSourceScale = StretchDirection == StretchDirection.Both ? DimensionSourceScale.Both
                : StretchDirection == StretchDirection.UpOnly ? DimensionSourceScale.UpOnly : DimensionSourceScale.DownOnly;
            return _sprite.Draw(position, origin, transform, color, Size, spriteBatch);
        }
    }
}
