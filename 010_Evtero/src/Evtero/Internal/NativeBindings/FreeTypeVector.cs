/*
 * Pointer-sized x and y coordinates for FreeType vector interop.
 */
using System;

namespace Evtero.Internal.NativeBindings.FreeType
{
	internal struct Vector
	{
		internal IntPtr x;
		internal IntPtr y;
	}
}
