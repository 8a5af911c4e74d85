/*
 * Interop mirror of a FreeType bitmap: rows, width and pitch, a pointer to the pixel data, the
 * number of gray levels, the pixel mode, and the palette fields. Sequential marshaling depends on
 * this exact field order and these exact types.
 */
using System;
using System.Runtime.InteropServices;
namespace Evtero.Internal.NativeBindings.FreeType
{
    [StructLayoutAttribute(LayoutKind.Sequential)]
    internal struct BitmapRec
    {
        internal Int32 rows;
        internal Int32 width;
        internal Int32 pitch;
        internal IntPtr buffer;
        internal Int16 num_grays;
        internal Pixel_Mode pixel_mode;
        internal byte palette_mode;
        internal IntPtr palette;
    }
}
