/*
 * P/Invoke declarations for the FreeType library, loaded by its Unix shared-library name with the
 * C calling convention. Functions returning int give FreeType error codes, where 0 means success.
 * Calls go in this order: init the library, create memory faces, set the pixel size, then look up,
 * load and render or embolden glyphs, or read kerning. Faces are freed before the library.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Internal.NativeBindings.FreeType
{
	internal static class FT
	{
		private const string Library = "libfreetype.so.6";

		[DllImport(Library, EntryPoint = "FT_Init_FreeType", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_Init_FreeType(out IntPtr library);

		[DllImport(Library, EntryPoint = "FT_Done_FreeType", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_Done_FreeType(IntPtr library);

		/// <summary>
		/// FreeType reads the font bytes in place, so the buffer at fileBase must stay valid and
		/// unmoved until FT_Done_Face. IntPtr stands for C long arguments, which are pointer-sized
		/// on 64-bit Unix.
		/// </summary>
		[DllImport(Library, EntryPoint = "FT_New_Memory_Face", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_New_Memory_Face(IntPtr library, IntPtr fileBase, IntPtr fileSize, IntPtr faceIndex, out IntPtr face);

		[DllImport(Library, EntryPoint = "FT_Done_Face", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_Done_Face(IntPtr face);

		[DllImport(Library, EntryPoint = "FT_Set_Pixel_Sizes", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_Set_Pixel_Sizes(IntPtr face, uint pixelWidth, uint pixelHeight);

		/// <summary>
		/// Returns 0 when the face has no glyph for the character code.
		/// </summary>
		[DllImport(Library, EntryPoint = "FT_Get_Char_Index", CallingConvention = CallingConvention.Cdecl)]
		internal static extern uint FT_Get_Char_Index(IntPtr face, UIntPtr charcode);

		[DllImport(Library, EntryPoint = "FT_Load_Glyph", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_Load_Glyph(IntPtr face, uint glyphIndex, Load_Mode loadFlags);

		/// <summary>
		/// Render and embolden take a glyph slot pointer, not the face handle.
		/// </summary>
		[DllImport(Library, EntryPoint = "FT_Render_Glyph", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_Render_Glyph(IntPtr slot, Render_Mode renderMode);

		[DllImport(Library, EntryPoint = "FT_GlyphSlot_Embolden", CallingConvention = CallingConvention.Cdecl)]
		internal static extern void FT_GlyphSlot_Embolden(IntPtr slot);

		[DllImport(Library, EntryPoint = "FT_Get_Kerning", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FT_Get_Kerning(IntPtr face, uint leftGlyph, uint rightGlyph, Kerning_Mode kernMode, out Vector kerning);
	}
}
