namespace Evtero.Graphics
{
    /// <summary>One character of a glyph map: its drawn width and how far the pen moves after it.</summary>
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
    }
}
