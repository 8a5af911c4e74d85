/*
 * Sequential interop struct for a native bounding box; its IntPtr fields make each coordinate
 * pointer-sized, 4 or 8 bytes depending on the process.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Internal.NativeBindings.FreeType
{
    [StructLayoutAttribute(LayoutKind.Sequential)]
    internal struct BBoxRec
    {
        internal IntPtr xMin;
        internal IntPtr yMin;
        internal IntPtr xMax;
        internal IntPtr yMax;
    }
}
