/*
 * An Image backed by a managed byte array that stays pinned for the object's lifetime, so GetData
 * can return a stable pointer to the pixels. The size-only constructor takes its buffer length
 * from the format's bytes per pixel, and formats outside that table are rejected with an
 * exception. Dispose releases the pin.
 */
using System;
using System.Runtime.InteropServices;
using Evtero.Images;

namespace Evtero.Graphics
{
    public class BitmapImage : Image
    {
        private readonly byte[] _pixels;
        private readonly int _width;
        private readonly int _height;
        private readonly SurfaceFormat _format;
        private readonly bool _premultipliedAlpha;
        private GCHandle _handle;

        public BitmapImage(byte[] pixels, int width, int height, SurfaceFormat format, bool premultipliedAlpha)
        {
            if (pixels == null)
                throw new ArgumentNullException("pixels");
            // Zero width or height is accepted and only negative values are rejected; the array
            // length is not compared with the dimensions.
            if (width < 0 || height < 0)
                throw new ArgumentOutOfRangeException(width < 0 ? "width" : "height");
            _pixels = pixels;
            _width = width;
            _height = height;
            _format = format;
            _premultipliedAlpha = premultipliedAlpha;
            // Pinning stops the garbage collector from moving the array, so the address from
            // GetData stays valid until Dispose.
            _handle = GCHandle.Alloc(_pixels, GCHandleType.Pinned);
        }

        /// <summary>
        /// Allocates a zeroed buffer of width * height * bytes per pixel; for example, 16x8 in
        /// Rgba8888 gives 512 bytes. Negative sizes are clamped to 0 for the allocation, but the
        /// main constructor then rejects them. BytesPerPixel throws before anything is built for a
        /// format it does not list.
        /// </summary>
        public BitmapImage(SurfaceFormat format, int width, int height, bool premultipliedAlpha)
            : this(new byte[Math.Max(0, width) * Math.Max(0, height) * BytesPerPixel(format)], width, height, format, premultipliedAlpha)
        {
        }

        /// <summary>
        /// Throws NotSupportedException for any format not listed below.
        /// </summary>
        public static int BytesPerPixel(SurfaceFormat format)
        {
            switch (format)
            {
                case SurfaceFormat.Rgba8888:
                case SurfaceFormat.Bgra8888:
                    return 4;
                case SurfaceFormat.Rgb888:
                    return 3;
                case SurfaceFormat.Rgb565:
                case SurfaceFormat.Rgba4444:
                case SurfaceFormat.Rgba5551:
                case SurfaceFormat.Argb1555:
                case SurfaceFormat.Argb4444:
                case SurfaceFormat.LuminanceAlpha:
                    return 2;
                case SurfaceFormat.Luminance:
                case SurfaceFormat.Alpha:
                    return 1;
                default:
                    throw new NotSupportedException("A " + format + " image has no whole pixels to hold or copy");
            }
        }

        public byte[] Pixels
        {
            get { return _pixels; }
        }

        public override bool PremultipliedAlpha
        {
            get { return _premultipliedAlpha; }
        }

        public override SurfaceFormat GetFormat()
        {
            return _format;
        }

        public override int GetWidth()
        {
            return _width;
        }

        public override int GetHeight()
        {
            return _height;
        }

        public override IntPtr GetData()
        {
            // AddrOfPinnedObject throws once Dispose has freed the handle.
            return _handle.AddrOfPinnedObject();
        }

        protected override void Dispose(bool disposing)
        {
            // The IsAllocated check makes a second Dispose harmless.
            if (_handle.IsAllocated)
                _handle.Free();
            base.Dispose(disposing);
        }
    }
}
