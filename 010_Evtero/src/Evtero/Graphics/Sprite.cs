/*
 * Draws one frame of a SpriteFrameSheet through an ISpriteBatchDrawer, fitted into a target Size.
 * The angle-based Draw turns degrees into a rotation matrix, scales it and hands off to the
 * matrix-based Draw. That overload picks the frame by index and shifts the origin for alignment
 * and the chosen DimensionSource mode. It then moves the origin by the frame's offset, optionally
 * crops to SourceFrame, and submits a single spriteBatch.Draw. Alignment shifts are worked out in
 * target-size pixels and divided by the scale that is folded into the transform. Two DEBUG-only
 * helpers draw tinted overlay rectangles.
 */
using System.Diagnostics;
using Evtero.Content;
using Evtero.Dev;
using Evtero;
using Evtero.Src.Utils;
using Point = Evtero.Point;

namespace Evtero.Graphics
{
    public class Sprite : ISprite
    {
        #region Fields

        /// <summary>
        /// When null, Draw submits nothing and returns false.
        /// </summary>
        private SpriteFrameSheet _spriteFrameSheet;
        /// <summary>
        /// Index into frameArray. Draw does not range-check it, so it must be a valid index for the
        /// current sheet.
        /// </summary>
        private int _frame;

        #endregion

        #region Properties

        public SpriteFrameSheet SpriteFrameSheet { get { return _spriteFrameSheet; } set { _spriteFrameSheet = value; } }

        public int Frame { get { return _frame; } set { _frame = value; } }

        #endregion

        #region Public members

        /// <summary>
        /// Read by Draw only in the Frame, ProportionalSize and Size modes. Center and Bottom shift
        /// the origin; any other value leaves it as given.
        /// </summary>
        public VAlignment VerticalAlignment;

        /// <summary>
        /// Same as VerticalAlignment but horizontal: Center and Right shift the origin, and other
        /// values leave it unchanged.
        /// </summary>
        public HAlignment HorizontalAlignment;

        /// <summary>
        /// Frame keeps the frame's own pixel size and only aligns it. ProportionalSize scales
        /// uniformly to fit inside the target size. Size stretches each axis on its own. Any other
        /// value skips both scaling and alignment.
        /// </summary>
        public DimensionSource DimensionSource;

        /// <summary>
        /// Clamps the computed scale: DownOnly never enlarges past 1 and UpOnly never shrinks below
        /// 1. Other values leave the scale as computed.
        /// </summary>
        public DimensionSourceScale DimensionSourceScale;

        /// <summary>
        /// Crop rectangle in frame coordinates, before the frame offset is removed. A zero
        /// rectangle means the whole frame is drawn.
        /// </summary>
        public Rectangle SourceFrame;

        #endregion

        #region Public methods

        /// <summary>
        /// The angle is in degrees. The returned value is whatever the matrix overload returns.
        /// </summary>
        public bool Draw(
            Vector2D position,
            Vector2D origin,
            float angle,
            Vector2D scale,
            Color color,
            Size size,
            ISpriteBatchDrawer spriteBatch)
        {
            Matrix2D transform;
            Matrix2D.CreateRotation(MathHelper.ToRadians(angle), out transform);
            Matrix2D.Scale(ref transform, ref scale);

            return Draw(position, origin, transform, color, size, spriteBatch);
        }

        /// <summary>
        /// Returns false without drawing when no sheet is set or the resulting source rectangle is
        /// empty. Otherwise it returns the result of spriteBatch.Draw.
        /// </summary>
        public bool Draw(
            Vector2D position,
            Vector2D origin,
            Matrix2D transform,
            Color color,
            Size size,
            ISpriteBatchDrawer spriteBatch)
        {
            var spriteDrawn = false;

            if (_spriteFrameSheet != null)
            {
                var spriteFrame = _spriteFrameSheet.frameArray[_frame];

                switch (DimensionSource)
                {
                    case DimensionSource.Frame:

                        // Apply alignment
                        switch (VerticalAlignment)
                        {
                            case VAlignment.Center:
                                // Example: size.Height 100 and frame height 60 give origin.Y -=
                                // 20, so the frame sits 20 pixels lower, centred. When the frame
                                // is taller than the size, the shift is negative.
                                origin.Y -= (size.Height - spriteFrame.height) >> 1;
                                break;
                            case VAlignment.Bottom:
                                origin.Y -= (size.Height - spriteFrame.height);
                                break;
                        }
                        switch (HorizontalAlignment)
                        {
                            case HAlignment.Center:
                                origin.X -= (size.Width - spriteFrame.width) >> 1;
                                break;
                            case HAlignment.Right:
                                origin.X -= (size.Width - spriteFrame.width);
                                break;
                        }

                        break;
                    case DimensionSource.ProportionalSize:

                        // Each ratio is the factor that would stretch the frame's axis to the
                        // target. inverseWidth and inverseHeight stand in for division.
                        var wScale = size.Width * spriteFrame.inverseWidth;
                        var hScale = size.Height * spriteFrame.inverseHeight;

                        // The smaller ratio keeps the whole frame inside the target. Example: size
                        // 200x100 with a 100x100 frame gives wScale 2 and hScale 1, so the scale
                        // is 1.
                        var scale = wScale < hScale ? wScale : hScale;

                        switch (DimensionSourceScale)
                        {
                            case DimensionSourceScale.DownOnly:
                                if (scale > 1.0f)
                                    scale = 1.0f;
                                break;
                            case DimensionSourceScale.UpOnly:
                                if (scale < 1.0f)
                                    scale = 1.0f;
                                break;
                        }

                        // Apply alignment
                        switch (HorizontalAlignment)
                        {
                            case HAlignment.Center:
                                // The scaled width is truncated to an int before centring.
                                // Example: width 100 at scale 0.5 in a 200-wide target gives
                                // origin.X -= 75.
                                origin.X -= (size.Width - (int)(spriteFrame.width * scale)) >> 1;
                                break;
                            case HAlignment.Right:
                                origin.X -= (size.Width - (int)(spriteFrame.width * scale));
                                break;
                        }
                        switch (VerticalAlignment)
                        {
                            case VAlignment.Center:
                                origin.Y -= (size.Height - (int)(spriteFrame.height * scale)) >> 1;
                                break;
                            case VAlignment.Bottom:
                                origin.Y -= (size.Height - (int)(spriteFrame.height * scale));
                                break;
                        }

                        // The transform is scaled by scale, so it would also scale the origin.
                        // Dividing converts the pixel shift back into frame units. Example: scale
                        // 0.5 turns origin.X -75 into -150.
                        var invScale = 1.0f / scale;
                        origin.X *= invScale;
                        origin.Y *= invScale;

                        Matrix2D.Scale(ref transform, scale, scale);
                        break;
                    case DimensionSource.Size:

                        // Each axis gets its own factor, so the aspect ratio is not preserved.
                        var widthScale = size.Width * spriteFrame.inverseWidth;
                        var heightlScale = size.Height * spriteFrame.inverseHeight;

                        switch (DimensionSourceScale)
                        {
                            case DimensionSourceScale.DownOnly:
                                if (widthScale > 1.0f)
                                    widthScale = 1.0f;
                                if (heightlScale > 1.0f)
                                    heightlScale = 1.0f;
                                break;
                            case DimensionSourceScale.UpOnly:
                                if (widthScale < 1.0f)
                                    widthScale = 1.0f;
                                if (heightlScale < 1.0f)
                                    heightlScale = 1.0f;
                                break;
                        }

                        // Apply alignment
                        switch (HorizontalAlignment)
                        {
                            case HAlignment.Center:
                                origin.X -= (size.Width - (int)(spriteFrame.width * widthScale)) >> 1;
                                break;
                            case HAlignment.Right:
                                origin.X -= (size.Width - (int)(spriteFrame.width * widthScale));
                                break;
                        }
                        switch (VerticalAlignment)
                        {
                            case VAlignment.Center:
                                origin.Y -= (size.Height - (int)(spriteFrame.height * heightlScale)) >> 1;
                                break;
                            case VAlignment.Bottom:
                                origin.Y -= (size.Height - (int)(spriteFrame.height * heightlScale));
                                break;
                        }

                        // Per-axis version of the origin conversion used in ProportionalSize,
                        // matching the per-axis Matrix2D.Scale below.
                        origin.X /= widthScale;
                        origin.Y /= heightlScale;

                        Matrix2D.Scale(ref transform, widthScale, heightlScale);
                        break;
                }

                var frameOffset = spriteFrame.offset;
                // Subtracting the frame offset from the origin draws the stored pixels offset
                // pixels further along each axis.
                origin.X -= frameOffset.X;
                origin.Y -= frameOffset.Y;

                Rectangle frame;
                // The crop is moved from frame coordinates into the stored pixels, clamped to
                // them, and then placed in texture coordinates.
                if (!SourceFrame.IsZero)
                {
                    frame = SourceFrame;

                    // Example: SourceFrame.X 10 with offset X 4 gives frame.X 6 in stored-pixel
                    // coordinates.
                    frame.X -= frameOffset.X;
                    frame.Y -= frameOffset.Y;

                    if (frame.X < 0)
                    {
                        // A crop that starts before the stored pixels loses that part. Example:
                        // frame.X -10 with Width 50 becomes X 0 and Width 40.
                        frame.Width += frame.X;
                        frame.X = 0;
                    }
                    else
                    {
                        // Moving the origin by the crop start draws the cropped region where it
                        // sits in the full frame, not at the sprite's top-left.
                        origin.X -= frame.X;
                    }

                    if (frame.Y < 0)
                    {
                        frame.Height += frame.Y;
                        frame.Y = 0;
                    }
                    else
                    {
                        origin.Y -= frame.Y;
                    }

                    // Trims the crop so it does not run past the right edge of the frame's source
                    // rectangle.
                    if (frame.X + frame.Width > spriteFrame.sourceRectangle.Width)
                    {
                        frame.Width = spriteFrame.sourceRectangle.Width - frame.X;
                    }

                    if (frame.Y + frame.Height > spriteFrame.sourceRectangle.Height)
                    {
                        frame.Height = spriteFrame.sourceRectangle.Height - frame.Y;
                    }

                    // Converts from frame-relative to texture-relative coordinates by adding the
                    // frame's position within the texture.
                    frame.X += spriteFrame.sourceRectangle.X;
                    frame.Y += spriteFrame.sourceRectangle.Y;
                }
                else
                {
                    frame = spriteFrame.sourceRectangle;
                }

                // Skips the draw when cropping leaves nothing; in that case Draw returns false.
                if (!frame.IsEmpty)
                {
                    spriteDrawn = spriteBatch.Draw(_spriteFrameSheet.texture, position, frame, origin, transform, color);
                }
            }

            return spriteDrawn;
        }

        /// <summary>
        /// With the Conditional attribute, calls are compiled away unless DEBUG is defined. Keeps a
        /// per-sprite count of consecutive fully transparent draws. After more than 5 in a row it
        /// overlays a faint blue rectangle; any non-zero alpha resets the count.
        /// </summary>
        [Conditional("DEBUG")]
        private void CheckTransparency(Vector2D position, Vector2D origin, Matrix2D transform, Size bounds, ISpriteBatchDrawer drawer, Color color)
        {
            var container = PerformanceCollector.TransparentSpriteDrawCount.GetOrCreateValue(this);
            if (color.A == 0)
            {
                container.Data++;

                if (container.Data > 5)
                {
                    var rect = new RectangleF(position.X, position.Y, bounds.Width, bounds.Height);
                    drawer.DrawRect(rect, new Color((byte)128, (byte)128, (byte)255, (byte)16), origin, transform);
                }
            }
            else
            {
                container.Data = 0;
            }
        }

        /// <summary>
        /// Also DEBUG-only. When DebugOptions.MarkTransformedSprites is on, any non-identity
        /// transform gets a faint magenta overlay over the bounds.
        /// </summary>
        [Conditional("DEBUG")]
        private static void CheckTransform(Vector2D position, Vector2D origin, Matrix2D transform, Size bounds, ISpriteBatchDrawer drawer)
        {
            if (DebugOptions.MarkTransformedSprites && !transform.Equals(Matrix2D.Identity))
            {
                var rect = new RectangleF(position.X, position.Y, bounds.Width, bounds.Height);
                drawer.DrawRect(rect, new Color((byte)255, (byte)0, (byte)255, (byte)16), origin, transform);
            }
        }

        #endregion
    }
}
