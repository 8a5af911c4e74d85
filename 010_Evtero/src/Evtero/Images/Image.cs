using System;
using System.IO;
using Evtero.Graphics;

namespace Evtero.Images
{
    /// <summary>A decoded picture in memory: its pixel format, size and pixel data, ready to be put in a texture.</summary>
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

        /// <summary>True when the stream starts with the PNG signature; the stream is put back where it was.</summary>
        public static bool PngCompatible(Stream stream)
        {
            return StartsWith(stream, PngSignature);
        }

        /// <summary>True when the stream starts with a JPEG start-of-image marker; the stream is put back where it was.</summary>
        public static bool JpegCompatible(Stream stream)
        {
            return StartsWith(stream, new byte[] { 0xFF, 0xD8, 0xFF });
        }

        private static bool StartsWith(Stream stream, byte[] signature)
        {
            long position = stream.Position;
            try
            {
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
