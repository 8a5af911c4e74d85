/*
 * Interop mirror of a FreeType bitmap glyph: the base glyph record, then the left and top offsets
 * and the bitmap, in this sequential order.
 */
using System;
using System.Runtime.InteropServices;
namespace Evtero.Internal.NativeBindings.FreeType
{
    [StructLayoutAttribute(LayoutKind.Sequential)]
    internal struct BitmapGlyphRec
    {
        internal GlyphRec root;
        internal Int32 left;
        internal Int32 top;
        internal BitmapRec bitmap;
    }
}
