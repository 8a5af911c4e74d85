/*
 * Mirrors FreeType's public enums and C structs as managed types so native FreeType memory can be
 * read or passed through P/Invoke. The structs use the default sequential layout, so field order
 * and field types set the byte offsets and must match the native declarations. IntPtr stands in
 * for both pointers and pointer-sized native integers. Nested records are embedded by value, so
 * the offsets in GlyphSlotRec and SizeRec depend on the exact size of each record inside them.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Internal.NativeBindings.FreeType {

    //Typedefs
    using uint32 = UInt32;
    using UIntPtr = System.UIntPtr;

    //Enums
    public enum Pixel_Mode : byte {
        /// <summary>
        /// Byte-backed so it fits a one-byte native field; members count up from zero, so
        /// PIXEL_MODE_MAX is 7, the number of modes listed before it.
        /// </summary>
        PIXEL_MODE_NONE = 0,
        PIXEL_MODE_MONO,
        PIXEL_MODE_GRAY,
        PIXEL_MODE_GRAY2,
        PIXEL_MODE_GRAY4,
        PIXEL_MODE_LCD,
        PIXEL_MODE_LCD_V,
        PIXEL_MODE_MAX
    };

    public enum Load_Mode {
        /// <summary>
        /// Each value is a single bit meant to be OR-ed with others; for example FT_LOAD_RENDER |
        /// FT_LOAD_NO_HINTING gives 6, while FT_LOAD_DEFAULT (0) adds nothing to a combination.
        /// </summary>
        FT_LOAD_DEFAULT = 0,
        FT_LOAD_NO_SCALE = 1,
        FT_LOAD_NO_HINTING = 2,
        FT_LOAD_RENDER = 4,
        FT_LOAD_NO_BITMAP = 8,
        FT_LOAD_VERTICAL_LAYOUT = 16,
        FT_LOAD_FORCE_AUTOHINT = 32,
        FT_LOAD_CROP_BITMAP = 64,
        FT_LOAD_PEDANTIC = 128,
        FT_LOAD_IGNORE_GLOBAL_ADVANCE_WIDTH = 512,
        FT_LOAD_NO_RECURSE = 1024,
        FT_LOAD_IGNORE_TRANSFORM = 2048,
        FT_LOAD_MONOCHROME = 4096,
        FT_LOAD_LINEAR_DESIGN = 8192,
        FT_LOAD_NO_AUTOHINT = 32768,
        FT_LOAD_TARGET_LIGHT = 65536,
    };

    public enum Render_Mode {
        /// <summary>
        /// Values run 0 to 5 in declaration order, so RENDER_MODE_MAX equals the count of modes
        /// before it.
        /// </summary>
        RENDER_MODE_NORMAL = 0,
        RENDER_MODE_LIGHT,
        RENDER_MODE_MONO,
        RENDER_MODE_LCD,
        RENDER_MODE_LCD_V,
        RENDER_MODE_MAX
    };

    public enum Kerning_Mode {
        KERNING_DEFAULT = 0,
        KERNING_UNFITTED,
        KERNING_UNSCALED
    }

    public enum Stroker_Line_Join {
        Round = 0,
        Bevel = 1,
        MiterVariable = 2,
        /// <summary>
        /// Miter shares the value 2 with MiterVariable, so the two names compare equal and cannot
        /// both be case labels in one switch.
        /// </summary>
        Miter = MiterVariable,
        MiterFixed = 3
    }

    public enum Stroker_Line_Cap {
        Butt = 0,
        Round = 1,
        Square = 2,
    }

    public enum Glyph_Format {
        /// <summary>
        /// Values must match the native tags bit for bit, because GlyphRec and GlyphSlotRec read
        /// this field straight from native memory; an unlisted tag becomes an unnamed enum value,
        /// not an error.
        /// </summary>
        GLYPH_FORMAT_NONE = 0,
        GLYPH_FORMAT_COMPOSITE = 1668246896,    //[c][o][m][p]
        GLYPH_FORMAT_BITMAP = 1651078259,   //[b][i][t][s]
        GLYPH_FORMAT_OUTLINE = 1869968492, //[o][u][t][l]
        GLYPH_FORMAT_PLOTTER = 1886154612, //[p][l][o][t]
    }

    //Structures
    [StructLayout(LayoutKind.Explicit)]
    internal struct StreamDescRec {
        /// <summary>
        /// Both fields sit at offset 0, so the struct acts as a C union: value and pointer are two
        /// views of one pointer-sized slot, and writing one replaces the other.
        /// </summary>
        [FieldOffset(0)]
        internal IntPtr value;
        [FieldOffset(0)]
        internal IntPtr pointer;
    }

    internal struct StreamRec {
        internal IntPtr @base;
        internal UIntPtr size;
        internal UIntPtr pos;
        internal StreamDescRec descriptor;
        internal StreamDescRec pathname;
        internal IntPtr read;
        internal IntPtr close;
        internal IntPtr memory;
        internal IntPtr cursor;
        internal IntPtr limit;
    }

    internal struct ListRec {
        internal System.IntPtr head;
        internal System.IntPtr tail;
    }

    internal struct GenericRec {
        internal System.IntPtr data;
        public System.IntPtr finalizer;
    }

    internal struct OpenArgsRec {
        internal uint32 flags;
        internal System.IntPtr memory_base;
        internal System.IntPtr memory_size;
        [MarshalAs (UnmanagedType.LPStr)]
        internal string pathname;
        internal System.IntPtr stream;
        internal System.IntPtr driver;
        internal int num_params;
        internal System.IntPtr @params;
    }

    internal struct GlyphMetricsRec {
        internal System.IntPtr width;
        internal System.IntPtr height;
        internal System.IntPtr horiBearingX;
        internal System.IntPtr horiBearingY;
        internal System.IntPtr horiAdvance;
        internal System.IntPtr vertBearingX;
        internal System.IntPtr vertBearingY;
        internal System.IntPtr vertAdvance;
    }

    internal struct OutlineRec {
        /// <summary>
        /// The 16-bit counts give the number of entries behind points and contours, which caps each
        /// at 32767.
        /// </summary>
        internal short n_contours;
        internal short n_points;
        internal System.IntPtr points;
        internal System.IntPtr tags;
        internal System.IntPtr contours;
        internal int flags;
    }

    internal struct GlyphRec {
        internal System.IntPtr library;
        internal System.IntPtr clazz;
        /// <summary>
        /// Glyph_Format keeps its default int width here, so changing its underlying type would
        /// move advance to a different offset.
        /// </summary>
        internal Glyph_Format format;
        internal Vector advance;
    }

    internal struct GlyphSlotRec {
        internal System.IntPtr library;
        internal System.IntPtr face;
        internal System.IntPtr next;
        internal uint32 reserved;        /* retained for binary compatibility */
        internal GenericRec generic;
        /// <summary>
        /// metrics, advance, bitmap and outline are embedded by value, so any change to those
        /// records shifts the offset of every later field in the slot.
        /// </summary>
        internal GlyphMetricsRec metrics;
        internal System.IntPtr linearHoriAdvance;
        internal System.IntPtr linearVertAdvance;
        internal Vector advance;
        internal Glyph_Format format;
        internal BitmapRec bitmap;
        internal int bitmap_left;
        internal int bitmap_top;
        internal OutlineRec outline;
        internal uint32 num_subglyphs;
        internal System.IntPtr subglyphs;
        internal System.IntPtr control_data;
        internal System.IntPtr control_len;
        internal System.IntPtr lsb_delta;
        internal System.IntPtr rsb_delta;
        internal System.IntPtr other;
        internal System.IntPtr @internal;
    }

    internal struct SizeMetricsRec {
        internal ushort x_ppem;      /* horizontal pixels per EM               */
        internal ushort y_ppem;      /* vertical pixels per EM                 */
        internal System.IntPtr x_scale;      /* scaling values used to convert font    */
        internal System.IntPtr y_scale;      /* units to 26.6 fractional pixels        */
        /// <summary>
        /// In 26.6 values the low 6 bits are the fraction, so an ascender of 640 means 640 / 64 =
        /// 10 pixels.
        /// </summary>
        internal System.IntPtr ascender;     /* ascender in 26.6 frac. pixels          */
        internal System.IntPtr descender;    /* descender in 26.6 frac. pixels         */
        internal System.IntPtr height;       /* text height in 26.6 frac. pixels       */
        internal System.IntPtr max_advance;  /* max horizontal advance, in 26.6 pixels */
    }

    internal struct SizeRec {
        internal System.IntPtr face;
        internal GenericRec generic;
        internal SizeMetricsRec metrics;
        internal System.IntPtr @internal;
    }

    internal struct RasterFuncsRec {
        public Glyph_Format glyph_format;
        /// <summary>
        /// The raster functions are raw pointers; calling one needs a delegate made from the
        /// pointer, for example with Marshal.GetDelegateForFunctionPointer.
        /// </summary>
        public System.IntPtr raster_new;
        public System.IntPtr raster_reset;
        public System.IntPtr raster_set_mode;
        public System.IntPtr raster_render;
        public System.IntPtr raster_done;
    }

    internal struct UnitVector {
        public short x;
        public short y;
    }

    internal struct Matrix {
        public IntPtr xx, xy;
        public IntPtr yx, yy;
    }

    internal struct MemoryRec_ {
        public IntPtr user;
        /// <summary>
        /// alloc, free and realloc store only function pointers, so a managed delegate placed here
        /// must be converted with Marshal.GetFunctionPointerForDelegate and stay referenced while
        /// native code may call it.
        /// </summary>
        public IntPtr alloc;
        public IntPtr free;
        public IntPtr realloc;
    }

};
