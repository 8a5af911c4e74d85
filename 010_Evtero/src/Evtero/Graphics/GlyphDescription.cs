/*
 * Plain record of one glyph in a rendered batch. TTFGlyphSheet takes the bitmap offset as the
 * source position, GlyphSize as the rectangle and GlyphDimensionWidth as the advance.
 */
namespace Evtero.Graphics
{
    public class GlyphDescription : IGlyphDescription
    {
        public int CharIndex { get; set; }

        public int OffsetInBitmapX { get; set; }

        public int OffsetInBitmapY { get; set; }

        public int GlyphOffsetX { get; set; }

        public int GlyphOffsetY { get; set; }

        public int GlyphSizeWidth { get; set; }

        public int GlyphSizeHeight { get; set; }

        public int GlyphDimensionWidth { get; set; }

        public int GlyphDimensionHeight { get; set; }
    }
}
