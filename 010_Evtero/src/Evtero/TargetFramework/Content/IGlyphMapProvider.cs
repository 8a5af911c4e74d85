/*
 * Describes a glyph map tied to a named texture: glyphs keyed by int, kerning values keyed by
 * uint, and the Base and LineHeight metrics.
 */
using Evtero.Graphics;

namespace Evtero.Content
{
    public interface IGlyphMapProvider
    {
        string TextureName { get; }
        System.Collections.Generic.Dictionary<int, Evtero.Graphics.Glyph> Glyphs { get; }
        System.Collections.Generic.Dictionary<uint, int> Kernings { get; }
        int Base { get; }
        int LineHeight { get; }
    }
}
