/*
 * Interop pair of a native byte pointer and its length as an int.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Internal.NativeBindings.FreeType
{
    [StructLayoutAttribute(LayoutKind.Sequential)]
    internal struct Data
    {
        public System.IntPtr pointer; /* FT_Byte* pointer; */
        public int length;
    }

}
