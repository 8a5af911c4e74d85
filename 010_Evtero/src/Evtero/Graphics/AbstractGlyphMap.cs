/*
 * Base for glyph atlases: a texture plus per-character glyph lookup, kerning and line metrics.
 * Subclasses announce atlas changes through DoChange, which raises Changed. Dispose here only
 * marks the map as disposed, leaving any release of resources to overrides.
 */
using System;

namespace Evtero.Graphics
{
    public abstract class AbstractGlyphMap : IDisposable
    {
        protected AbstractGlyphMap(IGraphicsDevice graphicsDevice)
        {
        }

        public event Action Changed;

        public abstract Texture2D Texture { get; }

        public abstract int LineHeight { get; }

        public abstract int BaseOffset { get; }

        public bool IsDisposed { get; private set; }

        public abstract Glyph this[char index] { get; }

        public abstract int GetKerningValue(int first, int second);

        public abstract bool ContainsGlyphs(string text);

        public Glyph[] GetGlyphs(string text)
        {
            // Null or empty text returns the shared empty glyph array rather than a new array.
            if (string.IsNullOrEmpty(text))
                return Evtero.Glyph.GlyphLine.EmptyGlyphLine.Glyphs;
            var glyphs = new Glyph[text.Length];
            // Each char is looked up on its own, so a surrogate pair produces two glyphs.
            for (int i = 0; i < text.Length; i++)
                glyphs[i] = this[text[i]];
            return glyphs;
        }

        public abstract Glyph[] WarmUp(string text);

        protected void DoChange()
        {
            if (Changed != null)
                Changed();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
        }
    }
}
