namespace Evtero.Glyph
{
    /// <summary>
    /// A line of glyphs laid out from a text: the glyph map's glyph for each character (null where the map has none).
    /// EmptyGlyphLine is the line of no text; its Glyphs array is the one AbstractGlyphMap.GetGlyphs gives for no text.
    /// </summary>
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
