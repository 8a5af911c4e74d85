/*
 * Lays out one line of text against a glyph map. It walks the characters, gives each glyph it
 * finds a rounded advance and sums the width, then returns the glyphs, texture, line advance and
 * bounds.
 */
using System;

namespace Evtero.Graphics
{
    public class GlyphMapRenderContext : IDisposable
    {
        internal AbstractGlyphMap _glyphMap;
        /// <summary>
        /// Read and written directly by MultilineTextRenderer; added to the map's line height to
        /// give the line advance.
        /// </summary>
        internal int _lineSpacing;

        public AbstractGlyphMap GlyphMap
        {
            get { return _glyphMap; }
            set { _glyphMap = value; }
        }

        public float LetterSpacing { get; set; }

        public bool UseKerning { get; set; }

        public bool UseAdvance { get; set; } = true;

        public TextLineRenderParameters GetRenderParameters(string text)
        {
            var result = new TextLineRenderParameters { Glyphs = new GlyphRenderParameters[0] };
            // Without a glyph map, the result holds an empty glyph array and nothing else is set.
            if (_glyphMap == null)
                return result;

            text = text ?? string.Empty;
            var glyphs = new GlyphRenderParameters[text.Length];
            int count = 0;
            float width = 0;
            char previous = '\0';
            for (int i = 0; i < text.Length; i++)
            {
                var glyph = _glyphMap[text[i]];
                if (glyph == null)
                    continue;
                float advance = UseAdvance ? glyph.XAdvance : glyph.Width;
                // Example: advance 10 with LetterSpacing 1.5 gives 10 for the first glyph and
                // 11.5, rounded to 12, for the next. The width sums the unrounded 21.5, and its
                // ceiling, 22, becomes the bounds width.
                if (count > 0)
                {
                    advance += LetterSpacing;
                    if (UseKerning)
                        width += _glyphMap.GetKerningValue(previous, text[i]);
                }
                glyphs[count++] = new GlyphRenderParameters { Glyph = glyph, Advance = (int)Math.Round(advance) };
                width += advance;
                previous = text[i];
            }
            // Trims the array to the glyphs found, since missing characters were skipped.
            Array.Resize(ref glyphs, count);

            result.Glyphs = glyphs;
            result.Texture = _glyphMap.Texture;
            result.LineAdvance = _glyphMap.LineHeight + _lineSpacing;
            result.Bounds = new Size((int)Math.Ceiling(width), _glyphMap.LineHeight);
            return result;
        }

        public void Dispose()
        {
            _glyphMap = null;
        }
    }
}
