/*
 * Wraps an array of glyphs as one line; EmptyGlyphLine is a shared zero-length instance that is
 * reused wherever an empty glyph array is needed.
 */
namespace Evtero.Glyph
{
    public class GlyphLine
    {
        public static readonly GlyphLine EmptyGlyphLine = new GlyphLine(new Evtero.Graphics.Glyph[0]);

        public GlyphLine(Evtero.Graphics.Glyph[] glyphs)
        {
            Glyphs = glyphs;
        }

        public Evtero.Graphics.Glyph[] Glyphs { get; private set; }
    }
}
