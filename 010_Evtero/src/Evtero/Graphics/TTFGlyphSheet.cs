/*
 * Packs glyph bitmaps into a 1024 by 1024 RGBA texture, created on first use, and caches a Glyph
 * per font, size, boldness and character. GetGlyph renders one glyph at a time into rows filled
 * left to right, top to bottom. WarmUp renders every uncached character of a string as one batch
 * into a fresh strip below the current row. When space runs out, StartOver empties the cache,
 * resets the cursor to the top-left and raises Changed, and new glyphs overwrite the old texels.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Evtero.Graphics
{
    public class TTFGlyphSheet : GraphicsResource
    {
        /// <summary>
        /// Width and height of the square sheet texture, in texels.
        /// </summary>
        public const int SheetSize = 1024;
        /// <summary>
        /// Gap left to the right of and below each glyph that GetGlyph places.
        /// </summary>
        private const int Padding = 1;

        private readonly bool _premultipliedAlpha;
        /// <summary>
        /// Size and Bold are read at lookup time, so one font object used at two sizes gets
        /// separate entries.
        /// </summary>
        private readonly Dictionary<(ITTFFont, int, bool, char), Glyph> _glyphs = new Dictionary<(ITTFFont, int, bool, char), Glyph>();
        private Texture2D _texture;
        /// <summary>
        /// Packing cursor: _x is the next free column in the current row, _y is the row's top, and
        /// _rowHeight is the tallest glyph in the row plus padding.
        /// </summary>
        private int _x;
        private int _y;
        private int _rowHeight;

        public TTFGlyphSheet(IGraphicsDevice graphicsDevice, bool premultipliedAlpha)
            : base(graphicsDevice)
        {
            _premultipliedAlpha = premultipliedAlpha;
        }

        public event Action Changed;

        public Texture2D Texture
        {
            get
            {
                // Without a device the texture stays null; Upload then draws nothing, but glyph
                // rectangles are still recorded.
                if (_texture == null && GraphicsDevice != null)
                    _texture = GraphicsDevice.CreateTexture<Texture2D>(SurfaceFormat.Rgba8888, SheetSize, SheetSize, _premultipliedAlpha);
                return _texture;
            }
        }

        public Glyph GetGlyph(char character, ITTFFont font)
        {
            var key = (font, font.Size, font.Bold, character);
            Glyph glyph;
            if (_glyphs.TryGetValue(key, out glyph))
                return glyph;

            var rendered = font.RenderGlyph(character);
            if (rendered != null)
            {
                // Example: with _x at 1000, a 30-wide glyph needs 1000 + 30 + 1 = 1031 > 1024, so
                // it moves to column 0 of the next row.
                if (_x + rendered.Width + Padding > SheetSize)
                    NextRow();
                // If the row does not fit vertically, every cached glyph is dropped and packing
                // restarts at 0,0.
                if (_y + rendered.Rows + Padding > SheetSize)
                    StartOver();
                Upload(rendered.Pixels, rendered.Pitch, _x, _y, rendered.Width, rendered.Rows);
                glyph = new Glyph(character, rendered.Width, rendered.XAdvance)
                {
                    SourceRectangle = new Rectangle(_x, _y, rendered.Width, rendered.Rows),
                    Offset = new Point(rendered.Left, font.BaseOffset - rendered.Top)
                };
                _x += rendered.Width + Padding;
                // The row's height grows to the tallest glyph placed in it.
                _rowHeight = Math.Max(_rowHeight, rendered.Rows + Padding);
            }
            // Stores null too when nothing was rendered.
            _glyphs[key] = glyph;
            return glyph;
        }

        public Glyph[] WarmUp(string text, ITTFFont font)
        {
            // A set, so repeated characters are requested only once.
            var missing = new HashSet<uint>();
            foreach (var c in text)
                if (!_glyphs.ContainsKey((font, font.Size, font.Bold, c)))
                    missing.Add(c);

            if (missing.Count > 0)
            {
                // The batch starts at the left edge below the current row; if that is already at
                // or past the bottom edge, the sheet starts over.
                NextRow();
                if (_y >= SheetSize)
                    StartOver();
                // The batch may use the full width and the height left below _y.
                var batch = font.RenderGlyphBatch(missing, new Size(SheetSize, SheetSize - _y));
                try
                {
                    // Copies the native batch bitmap into a managed array, skipping the copy when
                    // it is empty.
                    var pixels = new byte[batch.Pitch * batch.Rows];
                    if (pixels.Length > 0)
                        Marshal.Copy(batch.Buffer, pixels, 0, pixels.Length);
                    Upload(pixels, batch.Pitch, 0, _y, batch.Width, batch.Rows);
                    for (int i = 0; i < batch.GlyphCount; i++)
                    {
                        var description = batch.GetGlyphDescription(i);
                        var c = (char)description.CharIndex;
                        // Batch positions are relative to the batch bitmap, so _y is added to
                        // place them on the sheet.
                        _glyphs[(font, font.Size, font.Bold, c)] = new Glyph(c, description.GlyphSizeWidth, description.GlyphDimensionWidth)
                        {
                            SourceRectangle = new Rectangle(description.OffsetInBitmapX, _y + description.OffsetInBitmapY, description.GlyphSizeWidth, description.GlyphSizeHeight),
                            Offset = new Point(description.GlyphOffsetX, font.BaseOffset - description.GlyphOffsetY)
                        };
                    }
                    // _x and _rowHeight are still zero from NextRow, so the next GetGlyph starts a
                    // new row directly under the batch.
                    _y += batch.Rows;
                }
                finally
                {
                    // The batch is freed even if the upload or the descriptions throw.
                    font.FreeGlyphBatch(batch);
                }
            }

            // This final pass goes through GetGlyph, so characters missing from the batch are
            // rendered one by one; characters without a glyph are left out.
            var result = new List<Glyph>(text.Length);
            foreach (var c in text)
            {
                var glyph = GetGlyph(c, font);
                if (glyph != null)
                    result.Add(glyph);
            }
            return result.ToArray();
        }

        private void NextRow()
        {
            // Moves down by the current row's height and starts a new, empty row at column 0.
            _y += _rowHeight;
            _x = 0;
            _rowHeight = 0;
        }

        private void StartOver()
        {
            // The texture keeps its old pixels; Changed tells holders that previously returned
            // glyphs no longer match the sheet.
            _glyphs.Clear();
            _x = _y = _rowHeight = 0;
            if (Changed != null)
                Changed();
        }

        /// <summary>
        /// Turns 8-bit coverage into RGBA texels: alpha is the coverage, and color equals alpha
        /// when premultiplied, otherwise 255. Coverage 128 gives (128,128,128,128) or
        /// (255,255,255,128). Only the first width bytes of each pitch-long row are read.
        /// </summary>
        private void Upload(byte[] coverage, int pitch, int x, int y, int width, int rows)
        {
            var texture = Texture;
            // An empty glyph, such as a space, needs no upload.
            if (texture == null || width == 0 || rows == 0)
                return;
            var rgba = new byte[width * rows * 4];
            for (int row = 0; row < rows; row++)
                for (int column = 0; column < width; column++)
                {
                    byte alpha = coverage[row * pitch + column];
                    byte color = _premultipliedAlpha ? alpha : (byte)255;
                    int i = (row * width + column) * 4;
                    rgba[i] = rgba[i + 1] = rgba[i + 2] = color;
                    rgba[i + 3] = alpha;
                }
            texture.SetData(rgba, x, y, width, rows);
        }

        protected override void Dispose(bool disposing)
        {
            // The texture is disposed only on the disposing path, but the cache is cleared on both
            // paths.
            if (disposing && _texture != null)
                _texture.Dispose();
            _glyphs.Clear();
            base.Dispose(disposing);
        }
    }
}
