/*
 * Declares P/Invoke bindings to the libvorbisfile shared library. Together they open an Ogg Vorbis
 * stream through caller-supplied callbacks, query its info, PCM length and duration, decode PCM
 * into a managed buffer, and clear the decoder state. Every call after OpenCallbacks takes the
 * same file-state pointer that OpenCallbacks filled in, and Clear ends its use.
 */
using System;
using System.Runtime.InteropServices;
using Evtero.Internal.NativeBindings.Ogg;

namespace Evtero.Audio.Ogg
{
	internal static class VorbisFile
	{
		/// <summary>
		/// DllImport resolves this versioned Linux soname at the first call into any of the
		/// functions below.
		/// </summary>
		private const string Library = "libvorbisfile.so.3";

		internal const int FileStateSize = 4096;

		internal const int NotVorbis = -132;

		[StructLayout(LayoutKind.Sequential)]
		internal struct Info
		{
			internal int Version;
			internal int Channels;
			/// <summary>
			/// The native field is a C long, which is pointer-sized on 64-bit Linux, so IntPtr
			/// keeps the struct layout right on both 32-bit and 64-bit builds.
			/// </summary>
			internal IntPtr Rate;
		}

		[StructLayout(LayoutKind.Sequential)]
		internal struct Callbacks
		{
			internal ReadFunctionDelegate Read;
			internal SeekFunctionDelegate Seek;
			internal CloseFunctionDelegate Close;
			internal TellFunctionDelegate Tell;
		}

		[DllImport(Library, EntryPoint = "ov_open_callbacks", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int OpenCallbacks(IntPtr datasource, IntPtr file, IntPtr initial, IntPtr ibytes, Callbacks callbacks);

		[DllImport(Library, EntryPoint = "ov_info", CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr GetInfo(IntPtr file, int link);

		[DllImport(Library, EntryPoint = "ov_pcm_total", CallingConvention = CallingConvention.Cdecl)]
		internal static extern long PcmTotal(IntPtr file, int link);

		[DllImport(Library, EntryPoint = "ov_time_total", CallingConvention = CallingConvention.Cdecl)]
		internal static extern double TimeTotal(IntPtr file, int link);

		[DllImport(Library, EntryPoint = "ov_read", CallingConvention = CallingConvention.Cdecl)]
		internal static extern IntPtr Read(IntPtr file, byte[] buffer, int length, int bigEndian, int wordSize, int signed, out int bitstream);

		[DllImport(Library, EntryPoint = "ov_clear", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int Clear(IntPtr file);
	}
}
