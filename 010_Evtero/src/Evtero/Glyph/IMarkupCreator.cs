/*
 * Contract for turning raw text into display text with colored spans.
 */
namespace Evtero.Glyph
{
    public interface IMarkupCreator
    {
        MarkUp Create(string text);
    }
}
