using System;
using System.Runtime.InteropServices;

namespace Evtero.Internal.NativeBindings.Ogg
{
	/// <summary>size_t read(void* buffer, size_t size, size_t count, void* datasource) of ov_callbacks.</summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate IntPtr ReadFunctionDelegate(IntPtr buffer, IntPtr size, IntPtr count, uint streamKey);

	/// <summary>int seek(void* datasource, ogg_int64_t offset, int whence) of ov_callbacks.</summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate int SeekFunctionDelegate(uint streamKey, long offset, NativeSeekMode whence);

	/// <summary>long tell(void* datasource) of ov_callbacks.</summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	internal delegate IntPtr TellFunctionDelegate(uint streamKey);
}
