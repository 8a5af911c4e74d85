using Evtero.Graphics;

namespace Evtero.Renderers
{
    /// <summary>A renderer showing a text with a glyph map (a line or a block).</summary>
    public interface ITextRenderer
    {
        string Text { get; set; }

        AbstractGlyphMap GlyphMap { get; set; }
    }
}
