namespace Evtero.Glyph
{
    /// <summary>A run of the shown text (from Start, Length characters) drawn in its own colour.</summary>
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
