/*
 * One vertex input stream: its format, the byte stride between its elements and the address of the
 * first element.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Internal.Graphics
{
	public struct InputElement
	{
		public readonly VertexFormat Format;
		public readonly int Stride;
		public readonly IntPtr Address;

		public InputElement(VertexFormat format, int stride, IntPtr address)
		{
			Format = format;
			Stride = stride;
			Address = address;
		}
	}
}
