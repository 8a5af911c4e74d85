namespace Evtero.Graphics
{
    /// <summary>
    /// One character a TrueType font rendered: its 8-bit coverage bitmap (Rows lines of Pitch bytes, Width used),
    /// where the bitmap sits from the pen (Left, Top above the baseline) and how far the pen moves (XAdvance).
    /// </summary>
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
