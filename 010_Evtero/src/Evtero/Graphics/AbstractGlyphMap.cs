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
