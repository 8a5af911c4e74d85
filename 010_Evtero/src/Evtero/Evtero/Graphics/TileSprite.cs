/*
 * Fills a rectangle of the given size with copies of one sprite frame. The alignment fields and
 * Offset fix where the tile grid is anchored, and the grid is stepped back so it starts at or
 * before the top-left corner. Each tile is clipped to the area and drawn as a source sub-rectangle
 * through the shared transform.
 */
namespace Evtero.Graphics
{
    public class TileSprite : ISprite
    {
        private SpriteFrameSheet _spriteFrameSheet;
        int _frame;

        public VAlignment VerticalAlignment;
        public HAlignment HorizontalAlignment;
        public Vector2D Offset;

        public SpriteFrameSheet SpriteFrameSheet
        {
            get
            {
                return _spriteFrameSheet;
            }
            set
            {
                _spriteFrameSheet = value;
            }
        }

        public int Frame
        {
            get
            {
                return _frame;
            }
            set
            {
                _frame = value;
            }
        }

        /// <summary>
        /// Angle is in degrees; rotation and scale combine into one matrix for the overload below.
        /// </summary>
        public bool Draw(Vector2D position, Vector2D origin, float angle, Vector2D scale, Color color, Size size, ISpriteBatchDrawer spriteBatch)
        {
            Matrix2D matrix;
            Matrix2D.CreateRotation(MathHelper.ToRadians(angle), out matrix);
            Matrix2D.Scale(ref matrix, ref scale);

            return Draw(position, origin, matrix, color, size, spriteBatch);
        }

        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Size size, ISpriteBatchDrawer spriteBatch)
        {
            bool result = false;
            // Returns false and draws nothing when no sheet is set or the area or frame is empty.
            if (_spriteFrameSheet == null || size.Width <= 0 || size.Height <= 0)
                return result;

            SpriteFrame frame = _spriteFrameSheet.frameArray[_frame];
            Rectangle source = frame.sourceRectangle;
            if (source.Width <= 0 || source.Height <= 0)
                return result;

            // Centered example: width 250 and tile 100 give start 75, pulled back to -25, so tiles
            // begin at -25, 75 and 175; the first and last are clipped to 75 wide.
            float startX = FirstTile(StartOf(HorizontalAlignment == HAlignment.Center, HorizontalAlignment == HAlignment.Right, size.Width, source.Width) + Offset.X, source.Width);
            float startY = FirstTile(StartOf(VerticalAlignment == VAlignment.Center, VerticalAlignment == VAlignment.Bottom, size.Height, source.Height) + Offset.Y, source.Height);

            for (float y = startY; y < size.Height; y += source.Height)
            {
                float y0 = y < 0 ? 0 : y;
                float y1 = y + source.Height > size.Height ? size.Height : y + source.Height;
                if (y1 <= y0)
                    continue;

                for (float x = startX; x < size.Width; x += source.Width)
                {
                    float x0 = x < 0 ? 0 : x;
                    float x1 = x + source.Width > size.Width ? size.Width : x + source.Width;
                    if (x1 <= x0)
                        continue;

                    // The source is offset by the clipped amount, so a cut tile samples only its
                    // visible part.
                    Rectangle srcRect = new Rectangle(source.X + (int)(x0 - x), source.Y + (int)(y0 - y), (int)(x1 - x0), (int)(y1 - y0));
                    RectangleF dstRect = new RectangleF(position.X, position.Y, x1 - x0, y1 - y0);
                    Vector2D originPoint = origin;
                    // Every piece draws at the same position; subtracting x0 and y0 from the
                    // origin places it at its offset inside the area, so the transform applies to
                    // the area as a whole.
                    originPoint.X = origin.X - x0;
                    originPoint.Y = origin.Y - y0;

                    // True if any piece was drawn.
                    result |= spriteBatch.Draw(_spriteFrameSheet.texture, dstRect, srcRect, originPoint, transform, color);
                }
            }

            return result;
        }

        static float StartOf(bool center, bool far, int length, int tile)
        {
            if (center)
                return (length - tile) * 0.5f;
            if (far)
                return length - tile;
            return 0;
        }

        static float FirstTile(float start, int tile)
        {
            // C# remainder keeps the dividend's sign: start 75 becomes -25, start -130 becomes
            // -30, and a multiple of the tile stays 0.
            float r = start % tile;
            if (r > 0)
                r -= tile;
            return r;
        }
    }
}
