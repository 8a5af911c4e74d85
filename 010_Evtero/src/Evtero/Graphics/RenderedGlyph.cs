/*
 * One rasterized glyph. Pixels holds one coverage byte per texel, Pitch bytes per row over Rows
 * rows, and only the first Width bytes of each row are used. TTFGlyphSheet turns Left into the x
 * offset and subtracts Top from the font's base offset.
 */
namespace Evtero.Graphics
{
    public class RenderedGlyph
    {
        public RenderedGlyph(char character, int width, int rows, int pitch, byte[] pixels, int left, int top, int xAdvance)
        {
            Character = character;
            Width = width;
            Rows = rows;
            Pitch = pitch;
            Pixels = pixels;
            Left = left;
            Top = top;
            XAdvance = xAdvance;
        }

        public char Character { get; private set; }

        public int Width { get; private set; }

        public int Rows { get; private set; }

        public int Pitch { get; private set; }

        public byte[] Pixels { get; private set; }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int XAdvance { get; private set; }
    }
}
