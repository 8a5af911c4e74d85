/*
 * Loads an uncompressed or PVRTC texture from a stream in a PVR container into a pinned byte array
 * whose address GetData hands out. The constructor reads and marshals the fixed header, rejects
 * very large dimensions and maps the header's pixel-format fields to a SurfaceFormat. It then
 * skips any metadata and reads the surface bytes. Depending on the flags passed in, some 16-bit
 * formats are then either rewritten in place to another 16-bit channel order or expanded into a
 * new 32-bit RGBA buffer, which replaces the old array and its pin. The pin lives until Dispose
 * runs with disposing true.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Evtero.Images;

namespace Evtero.Graphics
{
    /// PVR file information
    struct PVRHeader
    {
        public uint header_length;	/* size of the structure */
        public uint height;		/* height of surface to be created */
        public uint width;		/* width of input surface */
        public uint mipmap_count;
        public uint pixels_format;
        public uint pixels_format2;
        public uint bitmask_red;
        public uint bitmask_green;
        public uint bitmask_blue;
        public uint bitmask_alpha;
        public uint pvr_tag;
        public uint surface_count;
        public uint metadata_size;
        public uint version;
        public ulong flags;
    };

    public class PVRImage : Image
    {
        /// <summary>
        /// Factory wrapper over the constructor, taking the same arguments.
        /// </summary>
        public static Image CreateImage(Stream st, ImageOption option, PVRConversionFlags flags)
        {
            return new PVRImage(st, option, flags);
        }

        public PVRImage(Stream st, ImageOption option, PVRConversionFlags flags)
        {
            header = readHeader(st);
            // Caps the pixel count at int.MaxValue / 4 so that sizes of up to 4 bytes per pixel
            // still fit in an int for the reads and conversions. For example, 32768 x 32768 =
            // 1073741824 pixels exceeds 536870911 and throws.
            if ((ulong)header.width * header.height > (ulong)(int.MaxValue / 4))
            {
                throw new InvalidDataException("PVR image dimensions are too large.");
            }
            format = ParseFormat();
            // Reads the metadata block into a buffer that is not kept; this only moves the stream
            // to the start of the pixel data.
            if (header.metadata_size > 0)
            {
                byte[] metaData = new byte[header.metadata_size];
                ReadFully(st, metaData, (int)header.metadata_size);
            }
            // The surface size depends on the parsed format, so ParseFormat must run before this
            // line. The array is pinned so its address stays fixed for GetData.
            uint dataSize = Texture.SurfaceSize(GetFormat(), header.width, header.height);
            textureData = new byte[dataSize];
            handle = GCHandle.Alloc(textureData, GCHandleType.Pinned);
            // ReadFully stops at end of stream without an error, so a short file leaves the tail
            // of textureData as zeros.
            ReadFully(st, textureData, (int)dataSize);

            // The switch uses the format parsed from the header. When both flags of one case are
            // set, both conversions run in the order shown, the second working on the first one's
            // output. Formats with no case are kept as loaded.
            switch (format)
            {
                case SurfaceFormat.Rgba4444:
                    if ((flags & PVRConversionFlags.RGBA44442ARGB4444) != 0)
                    {
                        ConvertRGBA44442ARGB4444();
                    }
                    if ((flags & PVRConversionFlags.RGBA44442RGBA8888) != 0)
                    {
                        ConvertRGBA44442RGBA8888();
                    }
                    break;
                case SurfaceFormat.Rgb565:
                    if ((flags & PVRConversionFlags.RGB5652RGBA8888) != 0)
                    {
                        ConvertRGB5652RGBA8888();
                    }
                    break;
                case SurfaceFormat.Rgba5551:
                    if ((flags & PVRConversionFlags.RGBA55512ARGB1555) != 0)
                    {
                        ConvertRGBA55512ARGB1555();
                    }
                    if ((flags & PVRConversionFlags.RGBA55512RGBA8888) != 0)
                    {
                        ConvertRGBA55512RGBA8888();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads a header from the stream's current position and compares its version field. The
        /// stream has moved past the header afterwards.
        /// </summary>
        public static bool isCompatible(Stream st)
        {
            uint version = 0x03525650;
            return (readHeader(st).version == version);
        }

        public override bool PremultipliedAlpha
        {
            get
            {
                // True when the PremultipliedAlphaMask bit is set in the header's 64-bit flags.
                return ((header.flags & PremultipliedAlphaMask) != 0);
            }
        }

        public override SurfaceFormat GetFormat()
        {
            return format;
        }
        public override int GetWidth()
        {
            return (int)header.width;
        }
        public override int GetHeight()
        {
            return (int)header.height;
        }
        public override IntPtr GetData()
        {
            return handle.AddrOfPinnedObject();
        }

        /// <summary>
        /// The two 32-bit format fields form one 64-bit value, with pixels_format2 in the high
        /// half. A non-zero high half marks a channel-layout format, matched exactly against the
        /// constants below. A zero high half means the value is an enumerated PvrPixelFormat, of
        /// which only the four PVRTC formats are mapped. Any value that is not matched falls back
        /// to Rgb888.
        /// </summary>
        private SurfaceFormat ParseFormat()
        {
            SurfaceFormat tempFormat = SurfaceFormat.Rgb888;

            ulong pvrPixelFormat = ((ulong)header.pixels_format2 << 32 | (ulong)header.pixels_format);
            if ((pvrPixelFormat & FormatMask) != 0)
            {
                switch (pvrPixelFormat)
                {
                    case RGBA8888:
                        tempFormat = SurfaceFormat.Rgba8888;
                        break;
                    case RGB888:
                        tempFormat = SurfaceFormat.Rgb888;
                        break;
                    case RGBA4444:
                        tempFormat = SurfaceFormat.Rgba4444;
                        break;
                    case RGB565:
                        tempFormat = SurfaceFormat.Rgb565;
                        break;
                    case RGBA5551:
                        tempFormat = SurfaceFormat.Rgba5551;
                        break;
                    case ARGB1555:
                        tempFormat = SurfaceFormat.Argb1555;
                        break;
                    case LA8:
                        tempFormat = SurfaceFormat.LuminanceAlpha;
                        break;
                    case A8:
                        tempFormat = SurfaceFormat.Alpha;
                        break;
                    case L8:
                        tempFormat = SurfaceFormat.Luminance;
                        break;
                    case BGRA8888:
                        tempFormat = SurfaceFormat.Bgra8888;
                        break;
                    case ARGB4444:
                        tempFormat = SurfaceFormat.Argb4444;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                PvrPixelFormat pvrFormat = (PvrPixelFormat)pvrPixelFormat;

                switch (pvrFormat)
                {
                    case PvrPixelFormat.RgbPvrtc2:
                        tempFormat = SurfaceFormat.RgbPvrtc2;
                        break;
                    case PvrPixelFormat.RgbaPvrtc2:
                        tempFormat = SurfaceFormat.RgbaPvrtc2;
                        break;
                    case PvrPixelFormat.RgbPvrtc4:
                        tempFormat = SurfaceFormat.RgbPvrtc4;
                        break;
                    case PvrPixelFormat.RgbaPvrtc4:
                        tempFormat = SurfaceFormat.RgbaPvrtc4;
                        break;
                    default:
                        break;
                }
            }

            return tempFormat;
        }

        const ulong PremultipliedAlphaMask = ((ulong)0x00000002);
        const ulong FormatMask = ((ulong)0xFFFFFFFF00000000);

        const ulong RGBA8888 = ((ulong)0x0808080861626772);
        const ulong RGB888 = ((ulong)0x0008080800626772);
        const ulong RGBA4444 = ((ulong)0x0404040461626772);
        const ulong RGB565 = ((ulong)0x0005060500626772);
        const ulong RGBA5551 = ((ulong)0x0105050561626772);
        const ulong ARGB1555 = ((ulong)0x0505050162677261);
        const ulong A8 = ((ulong)0x0000000800000061);
        const ulong LA8 = ((ulong)0x000008080000616C);
        const ulong L8 = ((ulong)0x000000080000006C);

        const ulong ARGB4444 = ((ulong)0x0404040462677261);
        const ulong BGRA8888 = ((ulong)0x0808080861726762);

        /// <summary>
        /// Number of pixels a conversion may touch: the header's width times height, capped by the
        /// 2-byte pixels the source array holds and by the pixels the target array holds at
        /// targetBytesPerPixel. A 4 x 4 image with a 32-byte source and a 64-byte RGBA target gives
        /// min(16, 16, 16) = 16.
        /// </summary>
        private int ConvertiblePixels(byte[] target, int targetBytesPerPixel)
        {
            long count = (long)header.width * header.height;
            count = Math.Min(count, textureData.Length / 2);
            count = Math.Min(count, target.Length / targetBytesPerPixel);
            return (int)count;
        }

        /// <summary>
        /// Rewrites each 16-bit pixel in place: bit 0 moves to bit 15 and the other bits move down
        /// one, so 0x0001 becomes 0x8000. The 0x7FFF mask drops the sign bit that the arithmetic
        /// shift of a negative short copies in.
        /// </summary>
        private void ConvertRGBA55512ARGB1555()
        {
            IntPtr ptr = handle.AddrOfPinnedObject();
            int pixelCount = ConvertiblePixels(textureData, 2);
            for (int i = 0; i < pixelCount; ++i)
            {
                short abgr1555 = Marshal.ReadInt16(ptr, i * 2);
                short argb1555 = (short)(((abgr1555 >> 1) & 0x7FFF) | ((abgr1555 << 15) & 0x8000));
                Marshal.WriteInt16(ptr, i * 2, argb1555);
            }
            format = SurfaceFormat.Argb1555;
        }

        /// <summary>
        /// In-place move of the lowest 4-bit field to the top, so 0x1234 becomes 0x4123. The 0x0FFF
        /// mask clears the bits carried in by the signed shift.
        /// </summary>
        private void ConvertRGBA44442ARGB4444()
        {
            IntPtr ptr = handle.AddrOfPinnedObject();
            int pixelCount = ConvertiblePixels(textureData, 2);
            for (int i = 0; i < pixelCount; ++i)
            {
                short abgr4444 = Marshal.ReadInt16(ptr, i * 2);
                short argb4444 = (short)(((abgr4444 >> 4) & 0x0FFF) | ((abgr4444 << 12) & 0xF000));
                Marshal.WriteInt16(ptr, i * 2, argb4444);
            }
            format = SurfaceFormat.Argb4444;
        }

        /// <summary>
        /// Expands each 16-bit pixel into a new pinned 32-bit buffer, then frees the old pin and
        /// makes the new array and handle current, so GetData points at the new data afterwards.
        /// </summary>
        private void ConvertRGBA55512RGBA8888()
        {
            byte[] data = new byte[Texture.SurfaceSize(SurfaceFormat.Rgba8888, header.width, header.height)];
            GCHandle tempHandle = GCHandle.Alloc(data, GCHandleType.Pinned);

            IntPtr tempPtr = tempHandle.AddrOfPinnedObject();
            IntPtr dataptr = handle.AddrOfPinnedObject();

            int pixelCount = ConvertiblePixels(data, 4);
            for (int i = 0; i < pixelCount; ++i)
            {
                // The short is sign-extended into a uint, but every channel below is masked, so
                // the extra high bits never reach the result.
                uint color = (uint)Marshal.ReadInt16(dataptr, i * 2);
                // The top 5 bits become red. Shifting right by 8 and by 13 puts them in bits 3 to
                // 7 and repeats their top 3 bits in bits 0 to 2, so a full value of 31 gives 0xF8
                // | 0x07 = 0xFF.
                uint r = (color & 0xF800);
                r = (r >> 8) | (r >> 13);
                // Green bits 6 to 10 are copied 5 places up, and the 0xFF00 mask keeps bits 8 to
                // 15, which fills the byte with the 5 bits plus their top 3. A value of 31 gives
                // 0xF800 | 0x07C0, masked to 0xFF00.
                uint g = (color & 0x7C0);
                g = ((g << 5) | g) & 0xFF00;
                // Blue bits 1 to 5 end up in bits 19 to 23, with their top 3 bits repeated in bits
                // 16 to 18; a value of 31 gives 0xFF0000.
                uint b = (color & 0x3E);
                b = ((b << 18) | (b << 13)) & 0xFF0000;
                // The 1-bit alpha becomes 0 or 0xFF in the top byte. Red is in the low byte, so on
                // a little-endian machine the bytes land in memory as R, G, B, A.
                uint a = ((color & 0x1)) * 0xFF;
                uint result = (uint)(r | g | b | (a << 24));

                Marshal.WriteInt32(tempPtr, i * 4, (int)result);
            }

            format = SurfaceFormat.Rgba8888;
            handle.Free();
            textureData = data;
            handle = tempHandle;
        }

        /// <summary>
        /// Same buffer swap as the RGBA 5551 expansion. Each 4-bit field is multiplied by 17, which
        /// maps 0..15 onto 0..255 (15 x 17 = 255); the top field becomes red and the lowest becomes
        /// alpha.
        /// </summary>
        private void ConvertRGBA44442RGBA8888()
        {
            byte[] data = new byte[Texture.SurfaceSize(SurfaceFormat.Rgba8888, header.width, header.height)];
            GCHandle tempHandle = GCHandle.Alloc(data, GCHandleType.Pinned);

            IntPtr tempPtr = tempHandle.AddrOfPinnedObject();
            IntPtr dataptr = handle.AddrOfPinnedObject();

            int pixelCount = ConvertiblePixels(data, 4);
            for (int i = 0; i < pixelCount; ++i)
            {
                uint color = (uint)Marshal.ReadInt16(dataptr, i * 2);
                uint r = (((color >> 12) & 0xF)) * 17;
                uint g = (((color >> 8) & 0xF)) * 17 << 8;
                uint b = (((color >> 4) & 0xF)) * 17 << 16;
                uint a = ((color & 0xF)) * 17 << 24;
                uint result = (uint)(r | g | b | a);
                Marshal.WriteInt32(tempPtr, i * 4, (int)result);
            }

            format = SurfaceFormat.Rgba8888;
            handle.Free();
            textureData = data;
            handle = tempHandle;
        }

        /// <summary>
        /// Same buffer swap as the other expansions, with alpha forced to 0xFF.
        /// </summary>
        private void ConvertRGB5652RGBA8888()
        {
            byte[] data = new byte[Texture.SurfaceSize(SurfaceFormat.Rgba8888, header.width, header.height)];
            GCHandle tempHandle = GCHandle.Alloc(data, GCHandleType.Pinned);

            IntPtr tempPtr = tempHandle.AddrOfPinnedObject();
            IntPtr dataptr = handle.AddrOfPinnedObject();

            int pixelCount = ConvertiblePixels(data, 4);
            for (int i = 0; i < pixelCount; ++i)
            {
                uint color = (uint)Marshal.ReadInt16(dataptr, i * 2);
                uint r = (color & 0xF800);
                r = (r >> 8) | (r >> 13);
                uint g = (color & 0x7E0);
                // 6-bit green sits in bits 5 to 10. Shifting right by 3 gives bits 2 to 7, and
                // shifting right by 9 repeats its top 2 bits below them, so 63 gives 0xFC | 0x03 =
                // 0xFF, which then moves to the second byte.
                g = ((g >> 3) | (g >> 9)) << 8;
                uint b = (color & 0x1F);
                // 5-bit blue is shifted up 3 with its top 3 bits repeated below: 31 gives 0xF8 |
                // 0x07 = 0xFF, placed in the third byte.
                b = ((b << 3) | (b >> 2)) << 16;
                uint a = 0xFF000000;
                uint result = (uint)(r | g | b | a);
                Marshal.WriteInt32(tempPtr, i * 4, (int)result);
            }

            format = SurfaceFormat.Rgba8888;
            handle.Free();
            textureData = data;
            handle = tempHandle;
        }

        /// <summary>
        /// Reads exactly as many bytes as the marshalled size of PVRHeader and copies them into the
        /// struct through a pin that is released before returning.
        /// </summary>
        private static PVRHeader readHeader(Stream st)
        {
            int headerSize = Marshal.SizeOf(typeof(PVRHeader));

            byte[] buffer = new byte[headerSize];
            ReadFully(st, buffer, headerSize);

            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);

            PVRHeader result = (PVRHeader)Marshal.PtrToStructure(
               handle.AddrOfPinnedObject(), typeof(PVRHeader));

            handle.Free();

            return result;
        }

        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than asked for. It stops once count
        /// bytes are in, or when Read returns 0, leaving any unfilled part of the buffer as it was.
        /// </summary>
        private static void ReadFully(Stream st, byte[] buffer, int count)
        {
            int offset = 0;
            int read;
            while (offset < count && (read = st.Read(buffer, offset, count - offset)) > 0)
            {
                offset += read;
            }
        }

        /// <summary>
        /// Unpins the texture array only on the disposing path; base cleanup runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                handle.Free();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header is read once in the constructor. textureData and handle are kept paired and
        /// are swapped together by the RGBA8888 conversions, and format is updated by every
        /// conversion.
        /// </summary>
        private PVRHeader header;
        private byte[] textureData;
        private GCHandle handle;
        private SurfaceFormat format;
    }
}
