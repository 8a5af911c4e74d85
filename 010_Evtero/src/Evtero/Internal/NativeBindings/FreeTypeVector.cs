using System;

namespace Evtero.Internal.NativeBindings.FreeType
{
	/// <summary>FT_Vector: a point or advance in 26.6 fixed point (FT_Pos is a C long).</summary>
	internal struct Vector
	{
		internal IntPtr x;
		internal IntPtr y;
	}
}
