/*
 * Abstract raw-pixel image that exposes its format, size and a pointer to its data. PngCompatible
 * and JpegCompatible check a stream's leading bytes against a fixed signature without moving its
 * position. Blit copies a clipped rectangle, row by row, between two images of the same format.
 */
using System;
using System.IO;
using Evtero.Graphics;

namespace Evtero.Images
{
    public abstract class Image : IDisposable
    {
        private static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        public virtual bool PremultipliedAlpha
        {
            get { return false; }
        }

        public abstract SurfaceFormat GetFormat();

        public abstract int GetWidth();

        public abstract int GetHeight();

        public abstract IntPtr GetData();

        public static bool PngCompatible(Stream stream)
        {
            return StartsWith(stream, PngSignature);
        }

        public static bool JpegCompatible(Stream stream)
        {
            return StartsWith(stream, new byte[] { 0xFF, 0xD8, 0xFF });
        }

        private static bool StartsWith(Stream stream, byte[] signature)
        {
            // Works on seekable streams only: it reads from position 0 and restores the position
            // in finally, even after an early false. ReadByte returns -1 at end of stream, so a
            // stream shorter than the signature fails the check.
            long position = stream.Position;
            try
            {
                stream.Position = 0;
                for (int i = 0; i < signature.Length; i++)
                {
                    if (stream.ReadByte() != signature[i])
                        return false;
                }
                return true;
            }
            finally
            {
                stream.Position = position;
            }
        }

        public static unsafe void Blit(Image source, Rectangle sourceRect, Image target, Point targetPosition)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (target == null)
                throw new ArgumentNullException(nameof(target));
            var format = source.GetFormat();
            if (target.GetFormat() != format)
                throw new ArgumentException("Can't blit a " + format + " image into a " + target.GetFormat() + " one", nameof(target));
            // Both images share a format here, so one bytes-per-pixel value covers both.
            int bpp = BitmapImage.BytesPerPixel(format);

            int srcX = sourceRect.X, srcY = sourceRect.Y, dstX = targetPosition.X, dstY = targetPosition.Y;
            int width = sourceRect.Width, height = sourceRect.Height;
            // Negative source or target coordinates move the other corner by the same amount and
            // shrink the size, and the size is then capped by both images' remaining extents.
            // Example: source X -3 and width 10 with target X 5 give source X 0, target X 8 and
            // width 7.
            if (srcX < 0) { dstX -= srcX; width += srcX; srcX = 0; }
            if (srcY < 0) { dstY -= srcY; height += srcY; srcY = 0; }
            if (dstX < 0) { srcX -= dstX; width += dstX; dstX = 0; }
            if (dstY < 0) { srcY -= dstY; height += dstY; dstY = 0; }
            width = Math.Min(width, Math.Min(source.GetWidth() - srcX, target.GetWidth() - dstX));
            height = Math.Min(height, Math.Min(source.GetHeight() - srcY, target.GetHeight() - dstY));
            if (width <= 0 || height <= 0)
                return;

            byte* src = (byte*)source.GetData();
            byte* dst = (byte*)target.GetData();
            // Rows are taken to be tightly packed, width times bytes per pixel with no padding.
            // The long casts keep row offsets in large images from overflowing int.
            int srcStride = source.GetWidth() * bpp, dstStride = target.GetWidth() * bpp, rowBytes = width * bpp;
            for (int row = 0; row < height; row++)
            {
                Buffer.MemoryCopy(src + (long)(srcY + row) * srcStride + srcX * bpp,
                    dst + (long)(dstY + row) * dstStride + dstX * bpp, rowBytes, rowBytes);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
