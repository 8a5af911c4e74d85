/*
 * Copies a rendered glyph bitmap into unmanaged memory and pairs it with one description per
 * glyph, so callers can read the width, row count, stride and a raw pointer. Pitch is set equal to
 * Width, so the rows are packed with no padding between them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Evtero.Graphics;

namespace Evtero.FreeType
{
	public sealed class RenderedGlyphBatch : IRenderedGlyphBatch
	{
		private readonly List<IGlyphDescription> _descriptions;

		public RenderedGlyphBatch(int width, int rows, byte[] pixels, List<IGlyphDescription> descriptions)
		{
			Width = width;
			Pitch = width;
			Rows = rows;
			_descriptions = descriptions;
			// At least one byte is allocated, so an empty pixel array still gets a real pointer;
			// Free releases this memory.
			Buffer = Marshal.AllocHGlobal(Math.Max(1, pixels.Length));
			Marshal.Copy(pixels, 0, Buffer, pixels.Length);
		}

		public int Rows { get; private set; }

		public int Width { get; private set; }

		public int Pitch { get; private set; }

		public IntPtr Buffer { get; private set; }

		public int GlyphCount
		{
			get { return _descriptions.Count; }
		}

		public IGlyphDescription GetGlyphDescription(int index)
		{
			return _descriptions[index];
		}

		internal void Free()
		{
			if (Buffer != IntPtr.Zero)
				Marshal.FreeHGlobal(Buffer);
			// Resetting the pointer to zero makes a second call to Free do nothing.
			Buffer = IntPtr.Zero;
		}
	}
}
