/*
 * Common text renderer contract: the text and the glyph map that draws it.
 */
using Evtero.Graphics;

namespace Evtero.Renderers
{
    public interface ITextRenderer
    {
        string Text { get; set; }

        AbstractGlyphMap GlyphMap { get; set; }
    }
}
