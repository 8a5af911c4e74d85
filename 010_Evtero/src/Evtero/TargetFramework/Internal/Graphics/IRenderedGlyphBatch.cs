/*
 * A batch of glyphs rendered into one unmanaged bitmap, given by rows, width, pitch and a buffer
 * pointer, with a description for each glyph fetched by index.
 */
using System;

namespace Evtero.Graphics
{
    public interface IRenderedGlyphBatch
    {
        int Rows { get; }
        int Width { get; }
        int Pitch { get; }
        IntPtr Buffer { get; }

        int GlyphCount { get; }

        IGlyphDescription GetGlyphDescription(int index);
    }
}
