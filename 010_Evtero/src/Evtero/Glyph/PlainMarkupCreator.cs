namespace Evtero.Glyph
{
    /// <summary>Shows the text as written: no character is read as a tag (for text people type).</summary>
    public sealed class PlainMarkupCreator : IMarkupCreator
    {
        public MarkUp Create(string text)
        {
            return new MarkUp(text, null);
        }
    }
}
