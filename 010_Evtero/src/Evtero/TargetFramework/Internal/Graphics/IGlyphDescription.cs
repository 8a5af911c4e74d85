/*
 * Describes one glyph inside a rendered glyph bitmap: its char index, the X and Y of where it sits
 * in the bitmap, its X and Y offset, and two width and height pairs named size and dimension.
 * Every member is a readable and writable int.
 */
namespace Evtero.Graphics
{
    public interface IGlyphDescription
    {
        int CharIndex {
            get;
            set;
        }

        int OffsetInBitmapX {
            get;
            set;
        }

        int OffsetInBitmapY { 
            get;
            set;
        }

        int GlyphOffsetX {
            get;
            set;
        }

        int GlyphOffsetY {
            get;
            set;
        }

        int GlyphSizeWidth {
            get;
            set;
        }

        int GlyphSizeHeight {
            get;
            set;
        }

        int GlyphDimensionWidth {
            get;
            set;
        }

        int GlyphDimensionHeight {
            get;
            set;
        }
    }
}
