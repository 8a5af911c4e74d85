namespace Evtero.Graphics
{
    public class Glyph
    {
        public Glyph(char character, int width, int xAdvance)
        {
            Character = character;
            Width = width;
            XAdvance = xAdvance;
        }

        public char Character { get; private set; }

        public int Width { get; private set; }

        public int XAdvance { get; private set; }

        public Rectangle SourceRectangle { get; set; }

        // from the pen at the line top to the image's top-left
        public Point Offset { get; set; }
    }
}
