/*
 * Returns the text unchanged with no spans, so any tags stay literal.
 */
namespace Evtero.Glyph
{
    public sealed class PlainMarkupCreator : IMarkupCreator
    {
        public MarkUp Create(string text)
        {
            return new MarkUp(text, null);
        }
    }
}
