/*
 * Interop mirror of a FreeType charmap: a pointer to its face, its Encoding tag, and its platform
 * and encoding ids as ushorts.
 */
using System.Runtime.InteropServices;

namespace Evtero.Internal.NativeBindings.FreeType
{
    [StructLayoutAttribute(LayoutKind.Sequential)]
    internal struct CharMapRec
    {
        internal System.IntPtr face;
        internal Evtero.Internal.NativeBindings.FreeType.Encoding encoding;
        internal ushort platform_id;
        internal ushort encoding_id;
    }
}
