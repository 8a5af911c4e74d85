/*
 * Cdecl callback signatures that native code calls to read, seek and report position; each
 * callback gets a uint key naming the managed stream instead of a pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Internal.NativeBindings.Ogg
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate IntPtr ReadFunctionDelegate(IntPtr buffer, IntPtr size, IntPtr count, uint streamKey);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate int SeekFunctionDelegate(uint streamKey, long offset, NativeSeekMode whence);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate IntPtr TellFunctionDelegate(uint streamKey);
}
