/*
 * Wraps a FreeType face loaded from an in-memory font file and renders glyph bitmaps and kerning
 * at a chosen pixel size. The constructor copies the font bytes into unmanaged memory, which must
 * outlive the face. Size must be set to a positive value before glyphs or kerning are produced.
 * RenderGlyphBatch packs rendered glyphs row by row into one atlas with one byte per pixel.
 * Dispose releases the face, the library and the font memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Evtero.Graphics;
using Evtero.Internal.NativeBindings.FreeType;

namespace Evtero.FreeType
{
	public sealed class FreeTypeFont : ITTFFont
	{
		/// <summary>
		/// One empty pixel is left to the right of and below each glyph in the atlas so that
		/// neighbouring glyphs do not touch.
		/// </summary>
		private const int Padding = 1;

		private IntPtr _library;
		private IntPtr _face;
		private IntPtr _data;
		private int _size;
		private int _lineHeight;
		private int _baseOffset;

		public FreeTypeFont(byte[] data)
		{
			Check(FT.FT_Init_FreeType(out _library), "FT_Init_FreeType");
			// FreeType reads the face from this buffer for as long as the face exists, so the copy
			// stays allocated until Dispose.
			_data = Marshal.AllocHGlobal(data.Length);
			Marshal.Copy(data, 0, _data, data.Length);
			int error = FT.FT_New_Memory_Face(_library, _data, (IntPtr)data.Length, IntPtr.Zero, out _face);
			if (error != 0)
			{
				// Releases the library and buffer already allocated before the unreadable font is
				// reported.
				Dispose();
				throw new InvalidDataException("FreeType cannot read the font (error " + error + ")");
			}
		}

		public int Size
		{
			get { return _size; }
			set
			{
				if (_size == value)
					return;
				_size = value;
				// A size of zero or less clears the metrics without touching the face. RenderGlyph
				// then returns null and GetKerningValue returns 0.
				if (_size <= 0)
				{
					_lineHeight = _baseOffset = 0;
					return;
				}
				Check(FT.FT_Set_Pixel_Sizes(_face, 0, (uint)_size), "FT_Set_Pixel_Sizes");
				// Metrics are in 26.6 fixed point (64 units per pixel) and are rounded up. A
				// height of 1100 gives (1100 + 63) >> 6 = 18 pixels.
				var size = Marshal.PtrToStructure<SizeRec>(Face.size);
				_lineHeight = Ceil(size.metrics.height);
				_baseOffset = Ceil(size.metrics.ascender);
			}
		}

		public int LineHeight
		{
			get { return _lineHeight; }
		}

		public int BaseOffset
		{
			get { return _baseOffset; }
		}

		public bool Bold { get; set; }

		private FaceRec Face
		{
			// Reads a fresh copy of the native face record on every access, so fields such as size
			// and glyph show FreeType's current state.
			get { return Marshal.PtrToStructure<FaceRec>(_face); }
		}

		public int GetKerningValue(int first, int second)
		{
			if (_size <= 0)
				return 0;
			uint left = FT.FT_Get_Char_Index(_face, (UIntPtr)(uint)first);
			uint right = FT.FT_Get_Char_Index(_face, (UIntPtr)(uint)second);
			// A glyph index of 0 means the face has no glyph for that code, so no kerning is
			// looked up.
			if (left == 0 || right == 0)
				return 0;
			Vector kerning;
			// The horizontal kerning is rounded to whole pixels, and a failed lookup gives 0.
			return FT.FT_Get_Kerning(_face, left, right, Kerning_Mode.KERNING_DEFAULT, out kerning) == 0 ? Round(kerning.x) : 0;
		}

		public RenderedGlyph RenderGlyph(char character)
		{
			if (_size <= 0)
				return null;
			uint index = FT.FT_Get_Char_Index(_face, (UIntPtr)(uint)character);
			if (index == 0)
				return null;
			// The glyph slot belongs to the face and is reused by every load, so its bitmap is
			// copied into a managed array before returning.
			IntPtr slotHandle = Face.glyph;
			Check(FT.FT_Load_Glyph(_face, index, Load_Mode.FT_LOAD_DEFAULT), "FT_Load_Glyph");
			// Emboldening is applied to the loaded glyph before it is rendered to a bitmap.
			if (Bold)
				FT.FT_GlyphSlot_Embolden(slotHandle);
			Check(FT.FT_Render_Glyph(slotHandle, Render_Mode.RENDER_MODE_NORMAL), "FT_Render_Glyph");

			var slot = Marshal.PtrToStructure<GlyphSlotRec>(slotHandle);
			var bitmap = slot.bitmap;
			// When the pitch is negative, the source rows are read in order and written into
			// pixels in reverse order. pixels always uses the positive pitch.
			int pitch = Math.Abs(bitmap.pitch);
			var pixels = new byte[pitch * bitmap.rows];
			// Glyphs with an empty bitmap, such as a space, leave pixels as a zero-length array.
			if (bitmap.buffer != IntPtr.Zero && pixels.Length > 0)
			{
				if (bitmap.pitch >= 0)
					Marshal.Copy(bitmap.buffer, pixels, 0, pixels.Length);
				else
					for (int row = 0; row < bitmap.rows; row++)
						Marshal.Copy(bitmap.buffer + pitch * row, pixels, (bitmap.rows - 1 - row) * pitch, pitch);
			}
			// The advance is rounded from 26.6 fixed point, so 640 becomes (640 + 32) >> 6 = 10
			// pixels.
			return new RenderedGlyph(character, bitmap.width, bitmap.rows, pitch, pixels,
				slot.bitmap_left, slot.bitmap_top, Round(slot.advance.x));
		}

		public IRenderedGlyphBatch RenderGlyphBatch(HashSet<uint> charSet, Size maxFreeSize)
		{
			// Places glyphs left to right in the order the HashSet enumerates them, which is not
			// defined. The enumeration order therefore decides which glyphs fit when space runs
			// out.
			var placed = new List<KeyValuePair<GlyphDescription, RenderedGlyph>>();
			int x = 0, y = 0, rowHeight = 0;
			foreach (var code in charSet)
			{
				var glyph = RenderGlyph((char)code);
				// Glyphs missing from the face, or wider than the whole atlas, are skipped without
				// stopping the batch.
				if (glyph == null || glyph.Width + Padding > maxFreeSize.Width)
					continue;
				// Moves to a new row when the glyph plus padding would pass the right edge. For
				// example, at width 64 with 20-pixel glyphs, x goes 0, 21, 42, and the fourth
				// glyph wraps because 63 + 21 > 64.
				if (x + glyph.Width + Padding > maxFreeSize.Width)
				{
					x = 0;
					y += rowHeight;
					rowHeight = 0;
				}
				// Packing stops at the first glyph that no longer fits vertically. That glyph and
				// the rest are left out and get no description in the result.
				if (y + glyph.Rows + Padding > maxFreeSize.Height)
					break;
				placed.Add(new KeyValuePair<GlyphDescription, RenderedGlyph>(new GlyphDescription
				{
					CharIndex = (int)code,
					OffsetInBitmapX = x,
					OffsetInBitmapY = y,
					GlyphOffsetX = glyph.Left,
					GlyphOffsetY = glyph.Top,
					GlyphSizeWidth = glyph.Width,
					GlyphSizeHeight = glyph.Rows,
					GlyphDimensionWidth = glyph.XAdvance,
					GlyphDimensionHeight = _lineHeight
				}, glyph));
				x += glyph.Width + Padding;
				rowHeight = Math.Max(rowHeight, glyph.Rows + Padding);
			}

			// The atlas uses the full width but is only as tall as the rows in use. Rows of height
			// 17 and 15, padding included, give 32 rows.
			int width = maxFreeSize.Width;
			int rows = y + rowHeight;
			var pixels = new byte[width * rows];
			// Each source row copies only Width bytes, leaving out any extra bytes in the
			// Pitch-wide row.
			foreach (var entry in placed)
				for (int row = 0; row < entry.Value.Rows; row++)
					Array.Copy(entry.Value.Pixels, row * entry.Value.Pitch, pixels,
						(entry.Key.OffsetInBitmapY + row) * width + entry.Key.OffsetInBitmapX, entry.Value.Width);
			return new RenderedGlyphBatch(width, rows, pixels, placed.ConvertAll(p => (IGlyphDescription)p.Key));
		}

		public void FreeGlyphBatch(IRenderedGlyphBatch glyphBatch)
		{
			// Only RenderedGlyphBatch instances are freed. Any other IRenderedGlyphBatch is
			// ignored.
			var batch = glyphBatch as RenderedGlyphBatch;
			if (batch != null)
				batch.Free();
		}

		public bool ContainsGlyphs(SetArray<uint> charSet)
		{
			// Returns false at the first code point the face lacks. An empty set returns true.
			foreach (var code in charSet.Array)
				if (FT.FT_Get_Char_Index(_face, (UIntPtr)code) == 0)
					return false;
			return true;
		}

		public void Dispose()
		{
			if (_face != IntPtr.Zero)
				FT.FT_Done_Face(_face);
			if (_library != IntPtr.Zero)
				FT.FT_Done_FreeType(_library);
			if (_data != IntPtr.Zero)
				Marshal.FreeHGlobal(_data);
			// Zeroing the handles makes a second Dispose call do nothing.
			_face = _library = _data = IntPtr.Zero;
		}

		private static int Round(IntPtr value26_6)
		{
			// Adding 32, half a pixel in 26.6, rounds to the nearest pixel: 96, which is 1.5 px,
			// gives 2.
			return (int)(((long)value26_6 + 32) >> 6);
		}

		private static int Ceil(IntPtr value26_6)
		{
			return (int)(((long)value26_6 + 63) >> 6);
		}

		private static void Check(int error, string call)
		{
			// Any non-zero FreeType error code becomes an exception that names the failing call.
			if (error != 0)
				throw new InvalidOperationException(call + " failed with FreeType error " + error);
		}
	}
}
