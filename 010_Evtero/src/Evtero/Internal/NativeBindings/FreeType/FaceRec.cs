/*
 * Sequential-layout copy of FreeType's face record, used for marshaling from native memory. The
 * order and width of each field set every field's offset, so reordering or retyping one field
 * shifts all the fields after it.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Internal.NativeBindings.FreeType
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct FaceRec
	{
		internal IntPtr num_faces;
		internal IntPtr face_index;
		internal IntPtr face_flags;
		internal IntPtr style_flags;
		internal IntPtr num_glyphs;
		internal IntPtr family_name;
		internal IntPtr style_name;
		internal int num_fixed_sizes;
		internal IntPtr available_sizes;
		internal int num_charmaps;
		internal IntPtr charmaps;
		/// <summary>
		/// generic and bbox embed whole nested records inline, and their full sizes count toward
		/// the offsets of every later field.
		/// </summary>
		internal GenericRec generic;
		internal BBoxRec bbox;
		internal ushort units_per_EM;
		internal short ascender;
		internal short descender;
		internal short height;
		internal short max_advance_width;
		internal short max_advance_height;
		internal short underline_position;
		internal short underline_thickness;
		internal IntPtr glyph;
		internal IntPtr size;
		internal IntPtr charmap;
	}
}
