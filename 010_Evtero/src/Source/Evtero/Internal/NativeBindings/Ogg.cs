/*
 * Declares the callback types, structs and seek constants shared with a native Ogg library, in
 * field order matching its C structs.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Internal.NativeBindings.Ogg
{
    internal struct NativeCallbacks
    {
        internal ReadFunctionDelegate ReadFunction;
        internal SeekFunctionDelegate SeekFunction;
        internal CloseFunctionDelegate CloseFunction;
        internal TellFunctionDelegate TellFunction;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate int CloseFunctionDelegate(uint streamKey);

    internal struct NativeOggPackBuffer
    {
        internal int EndByte;
        internal int EndBit;
        internal IntPtr Buffer;
        internal IntPtr Ptr;
        internal int Storage;
    }

    internal struct NativeOggSyncState
    {
        internal IntPtr Data;
        internal int Storage;
        internal int Fill;
        internal int Returned;
        internal int Unsyncronized;
        internal int HeaderBytes;
        internal int BodyBytes;
    }

    public enum NativeSeekMode
    {
        Cur = 1,
        /// <summary>
        /// End follows Cur, giving Set 0, Cur 1, End 2, like the C stdio seek origins.
        /// </summary>
        End,
        Set = 0
    }
}
