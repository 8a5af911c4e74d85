/*
 * A colored run in the display text, given as a character start index and a length.
 */
namespace Evtero.Glyph
{
    public struct MarkUpSpan
    {
        public MarkUpSpan(int start, int length, Color color)
        {
            Start = start;
            Length = length;
            Color = color;
        }

        public int Start { get; }

        public int Length { get; }

        public Color Color { get; }
    }
}
