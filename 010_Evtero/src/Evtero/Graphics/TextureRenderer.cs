/*
 * Draws a texture, or a frame of it, into a box of a given size. Draw picks the frame from the
 * public fields and gets scale factors from DimensionSource, capped by Limit. It folds scale and
 * alignment into transform and origin rather than position, then makes one sprite batch call.
 */
namespace Evtero.Graphics
{
    public class TextureRenderer
    {
        public Texture2D Texture;

        public DimensionSource DimensionSource;

        public DimensionSourceScale DimensionSourceScale;

        public HAlignment HorizontalAlignment;

        public VAlignment VerticalAlignment;

        public Vector2D SourceOffset;

        public Size SourceDimension;

        public Rectangle SourceFrame;

        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Size size, ISpriteBatchDrawer spriteBatch)
        {
            var texture = Texture;
            if (texture == null)
                return false;

            Rectangle frame;
            if (!SourceFrame.IsZero)
            {
                frame = SourceFrame;
            }
            else
            {
                frame = new Rectangle((int)SourceOffset.X, (int)SourceOffset.Y, SourceDimension.Width, SourceDimension.Height);
                // Zero dimensions mean the rest of the texture from the offset. Example: a 256x128
                // texture with offset (16, 8) gives frame 16, 8, 240, 120.
                if (frame.Width == 0 && frame.Height == 0)
                {
                    frame.Width = texture.Width - frame.X;
                    frame.Height = texture.Height - frame.Y;
                }
            }
            // An empty frame, such as one whose offset lies past the texture edge, draws nothing
            // and returns false.
            if (frame.Width <= 0 || frame.Height <= 0)
                return false;

            float widthScale = 1f, heightScale = 1f;
            // Size stretches each axis on its own; ProportionalSize takes the smaller ratio so the
            // whole frame fits. Example: box 200x100 and frame 100x100 give 2 and 1, or 1 and 1
            // proportionally. Other values keep 1.
            switch (DimensionSource)
            {
                case DimensionSource.Size:
                    widthScale = Limit((float)size.Width / frame.Width);
                    heightScale = Limit((float)size.Height / frame.Height);
                    break;
                case DimensionSource.ProportionalSize:
                    var w = (float)size.Width / frame.Width;
                    var h = (float)size.Height / frame.Height;
                    widthScale = heightScale = Limit(w < h ? w : h);
                    break;
            }

            if (widthScale != 1f || heightScale != 1f)
            {
                // The scale lives in the transform, so origin is turned into unscaled frame units
                // to keep the same pivot.
                origin.X /= widthScale;
                origin.Y /= heightScale;
                Matrix2D.Scale(ref transform, widthScale, heightScale);
            }

            float left = 0, top = 0;
            switch (HorizontalAlignment)
            {
                case HAlignment.Center:
                    left = (size.Width - frame.Width * widthScale) / 2f;
                    break;
                case HAlignment.Right:
                    left = size.Width - frame.Width * widthScale;
                    break;
            }
            switch (VerticalAlignment)
            {
                case VAlignment.Center:
                    top = (size.Height - frame.Height * heightScale) / 2f;
                    break;
                case VAlignment.Bottom:
                    top = size.Height - frame.Height * heightScale;
                    break;
            }
            // Subtracting the alignment offset, converted to frame units, moves the image right or
            // down within the box.
            origin.X -= left / widthScale;
            origin.Y -= top / heightScale;

            return spriteBatch.Draw(texture, position, frame, origin, transform, color);
        }

        /// <summary>
        /// DownOnly never enlarges and UpOnly never shrinks; any other mode returns the ratio
        /// unchanged.
        /// </summary>
        private float Limit(float scale)
        {
            switch (DimensionSourceScale)
            {
                case DimensionSourceScale.DownOnly:
                    return scale > 1f ? 1f : scale;
                case DimensionSourceScale.UpOnly:
                    return scale < 1f ? 1f : scale;
                default:
                    return scale;
            }
        }
    }
}
