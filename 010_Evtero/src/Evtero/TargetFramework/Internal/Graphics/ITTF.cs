/*
 * TrueType font contract: Size and Bold can be set, LineHeight and BaseOffset read, and kerning
 * looked up for a pair of ints. Glyphs are rendered one character at a time or as a batch over a
 * character set, and each batch has a matching FreeGlyphBatch call. The font is also disposable.
 */
using System;
using System.Collections.Generic;


namespace Evtero.Graphics
{
    public interface ITTFFont : IDisposable
    {
        int Size { get; set; }

        int LineHeight { get; }

        int BaseOffset { get; }

        bool Bold { get; set; }

        int GetKerningValue(int first, int second);

        RenderedGlyph RenderGlyph(Char character);

        IRenderedGlyphBatch RenderGlyphBatch(HashSet<UInt32> charSet, Size maxFreeSize);

        void FreeGlyphBatch(IRenderedGlyphBatch glyphBatch);

        bool ContainsGlyphs(SetArray<UInt32> charSet);
    }
}
