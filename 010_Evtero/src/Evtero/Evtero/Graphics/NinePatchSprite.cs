/*
 * Draws one frame of a sprite sheet stretched to a requested size as a nine-patch: the frame's
 * source rectangle is cut into a 3x3 grid, the corner cells keep their pixel size, and the middle
 * column and row stretch to fill the rest. The angle-based Draw only turns degrees and scale into
 * a matrix and hands off to the matrix-based Draw, which does all the work. That method picks an
 * origin from the alignment fields and shrinks the size by the frame's trimmed margin. It then
 * splits source and destination into columns and rows and makes nine spriteBatch.Draw calls that
 * share one position and one transform.
 */
namespace Evtero.Graphics
{
    public class NinePatchSprite : ISprite
    {
        private SpriteFrameSheet _spriteFrameSheet;
        /// <summary>
        /// Index into the sheet's frameArray; it is used without a range check, so an index outside
        /// the array throws when drawing.
        /// </summary>
        int _frame;

        /// <summary>
        /// On each axis, a matched alignment value overrides the origin passed to Draw; an
        /// unmatched value keeps the caller's origin on that axis.
        /// </summary>
        public VAlignment VerticalAlignment;
        public HAlignment HorizontalAlignment;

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
        /// Converts angle from degrees to radians, builds a rotation matrix, applies scale to it,
        /// and draws through the matrix overload.
        /// </summary>
        public bool Draw(Vector2D position, Vector2D origin, float angle, Vector2D scale, Color color, Size size, ISpriteBatchDrawer spriteBatch)
        {
            Matrix2D matrix;
            Matrix2D.CreateRotation(MathHelper.ToRadians(angle), out matrix);
            Matrix2D.Scale(ref matrix, ref scale);

            return Draw(position, origin, matrix, color, size, spriteBatch);
        }
        /// <summary>
        /// Returns true if any of the nine piece draws returned true. Returns false without drawing
        /// when no sheet is set, or when trimming leaves no width or no height.
        /// </summary>
        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Size size, ISpriteBatchDrawer spriteBatch)
        {
            bool result = false;
            if (_spriteFrameSheet != null)
            {
                SpriteFrame frame = _spriteFrameSheet.frameArray[_frame];

                switch (VerticalAlignment)
                {
                    case VAlignment.Top:
                        origin.Y = 0;
                        break;
                    case VAlignment.Center:
                        // Integer halving, so an odd height of 15 gives an origin Y of 7.
                        origin.Y = size.Height >> 1;
                        break;
                    case VAlignment.Bottom:
                        origin.Y = size.Height;
                        break;
                    default:
                        break;
                }
                switch (HorizontalAlignment)
                {
                    case HAlignment.Left:
                        origin.X = 0;
                        break;
                    case HAlignment.Center:
                        origin.X = size.Width >> 1;
                        break;
                    case HAlignment.Right:
                        origin.X = size.Width;
                        break;
                    default:
                        break;
                }

                Rectangle source = frame.sourceRectangle;
                Rectangle ninePatch = frame.ninePatch;

                // The drawn area loses the part of the frame outside its source rectangle:
                // frame.width 40, source width 32 and a requested width of 100 leave 92. A result
                // of zero or less ends the draw.
                size.Width -= (frame.width - source.Width);

                if (size.Width <= 0)
                {
                    return result;
                }

                size.Height -= (frame.height - source.Height);

                if (size.Height <= 0)
                {
                    return result;
                }

                // Moves the origin by the frame offset, the same offset that is taken off the
                // nine-patch position below.
                origin.X -= frame.offset.X;
                origin.Y -= frame.offset.Y;

                // Left column width lx is the nine-patch X less the frame offset, clamped to
                // 0..source.Width. The middle width mx is cut so that lx + mx fits, and the right
                // width rx is the rest. With source width 32, ninePatch X 10, offset X 2 and
                // ninePatch width 12, this gives lx = 8, mx = 12, rx = 12.
                int lx = (ninePatch.X - frame.offset.X);

                if (lx < 0)
                {
                    lx = 0;
                }
                if (lx > source.Width)
                {
                    lx = source.Width;
                }

                int mx = ninePatch.Width;

                if ((mx + lx) > source.Width)
                {
                    mx = (source.Width - lx);
                }

                int rx = (source.Width - (lx + mx));

                // Same split for rows: top ty, middle my and bottom by, all kept within the source
                // height.
                int ty = (ninePatch.Y - frame.offset.Y);

                if (ty < 0)
                {
                    ty = 0;
                }
                if (ty > source.Height)
                {
                    ty = source.Height;
                }

                int my = ninePatch.Height;

                if ((my + ty) > source.Height)
                {
                    my = (source.Height - ty);
                }

                int by = (source.Height - (ty + my));

                // Destination sizes of the fixed edges start at their source pixel sizes. rmx and
                // rmy, the stretched middle sizes, stay 0 unless room is left over.
                float fx = lx;
                float ax = rx;
                float fy = ty;
                float ay = by;

                float rmx = 0;
                float rmy = 0;

                // When the two edges alone are wider than the target, both are scaled by the same
                // rate and the middle column gets no width; otherwise the middle takes the
                // remainder. With lx 8 and rx 12, a width of 10 gives rate 0.5, fx 4, ax 6 and rmx
                // 0, while a width of 50 gives rmx 30.
                if ((fx + ax) > size.Width)
                {
                    float rate = ((float)size.Width) / (fx + ax);

                    fx *= rate;
                    ax *= rate;
                }
                else
                {
                    rmx = (((float)size.Width) - fx) - ax;
                }

                if ((fy + ay) > size.Height)
                {
                    float rate = ((float)size.Height) / (fy + ay);

                    fy = ((float)ty) * rate;
                    ay *= rate;
                }
                else
                {
                    rmy = (((float)size.Height) - fy) - ay;
                }

                // Top-left cell. The destination rectangle's X and Y stay at position for all nine
                // cells. Each later cell is shifted by subtracting the sizes of the cells before
                // it from the origin, so the one transform rotates and scales the whole patch
                // around the same point.
                Rectangle srcRect = new Rectangle(source.X, source.Y, lx, ty);
                RectangleF dstRect = new RectangleF(position.X, position.Y, fx, fy);
                Vector2D originPoint = origin;

                result |= spriteBatch.Draw(_spriteFrameSheet.texture, dstRect, srcRect, originPoint, transform, color);

                // Top-middle cell: the source starts after the left column, and the destination
                // width is the stretched middle.
                srcRect.X = source.X + lx;
                srcRect.Width = mx;
                dstRect.Width = rmx;
                originPoint.X = origin.X - fx;

                result |= spriteBatch.Draw(_spriteFrameSheet.texture, dstRect, srcRect, originPoint, transform, color);

                // Top-right cell, shifted past the left and middle widths.
                srcRect.X = source.X + lx + mx;
                srcRect.Width = rx;
                dstRect.Width = ax;
                originPoint.X = origin.X - fx - rmx;

                result |= spriteBatch.Draw(_spriteFrameSheet.texture, dstRect, srcRect, originPoint, transform, color);

                // The middle row starts below the top row in the source and is shifted down by fy;
                // its height is the stretched rmy.
                srcRect.X = source.X;
                srcRect.Width = lx;
                srcRect.Y = source.Y + ty;
                srcRect.Height = my;
                dstRect.Width = fx;
                dstRect.Height = rmy;
                originPoint.X = origin.X;
                originPoint.Y = origin.Y - fy;

                result |= spriteBatch.Draw(_spriteFrameSheet.texture, dstRect, srcRect, originPoint, transform, color);

                srcRect.X = source.X + lx;
                srcRect.Width = mx;
                dstRect.Width = rmx;
                originPoint.X = origin.X - fx;

                result |= spriteBatch.Draw(_spriteFrameSheet.texture, dstRect, srcRect, originPoint, transform, color);

                srcRect.X = source.X + lx + mx;
                srcRect.Width = rx;
                dstRect.Width = ax;
                originPoint.X = origin.X - fx - rmx;

                result |= spriteBatch.Draw(_spriteFrameSheet.texture, dstRect, srcRect, originPoint, transform, color);

                // The bottom row starts below the top and middle rows in the source and is shifted
                // down by fy + rmy.
                srcRect.X = source.X;
                srcRect.Width = lx;
                srcRect.Y = source.Y + ty + my;
                srcRect.Height = by;
                dstRect.Width = fx;
                dstRect.Height = ay;
                originPoint.X = origin.X;
                originPoint.Y = origin.Y - fy - rmy;

                result |= spriteBatch.Draw(_spriteFrameSheet.texture, dstRect, srcRect, originPoint, transform, color);

                srcRect.X = source.X + lx;
                srcRect.Width = mx;
                dstRect.Width = rmx;
                originPoint.X = origin.X - fx;

                result |= spriteBatch.Draw(_spriteFrameSheet.texture, dstRect, srcRect, originPoint, transform, color);

                srcRect.X = source.X + lx + mx;
                srcRect.Width = rx;
                dstRect.Width = ax;
                originPoint.X = origin.X - fx - rmx;

                result |= spriteBatch.Draw(_spriteFrameSheet.texture, dstRect, srcRect, originPoint, transform, color);
            }

            return result;
        }
    }
}
