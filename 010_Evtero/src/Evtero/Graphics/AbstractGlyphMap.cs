using System;

namespace Evtero.Graphics
{
    /// <summary>
    /// A font's glyphs on a texture with its line metrics (a bitmap font or one rendered from a TrueType font);
    /// Changed is raised when its glyphs or metrics change (e.g. a new font size).
    /// </summary>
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

        /// <summary>The glyph of the character, null when the map lacks it.</summary>
        public abstract Glyph this[char index] { get; }

        public abstract int GetKerningValue(int first, int second);

        public abstract bool ContainsGlyphs(string text);

        /// <summary>The glyph of each character of the text (null where the map has none); for no text, the empty line's glyphs.</summary>
        public Glyph[] GetGlyphs(string text)
        {
            if (string.IsNullOrEmpty(text))
                return Evtero.Glyph.GlyphLine.EmptyGlyphLine.Glyphs;
            var glyphs = new Glyph[text.Length];
            for (int i = 0; i < text.Length; i++)
                glyphs[i] = this[text[i]];
            return glyphs;
        }

        /// <summary>Makes the glyphs of the text ready for drawing and returns them.</summary>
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
