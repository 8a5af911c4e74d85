using System;

namespace Evtero.Renderers
{
    /// <summary>
    /// What a text block renderer lays out: the text shown (its markup read) and Changed, raised each time the laid-out
    /// block may have changed (text, markup, glyph map, box), so views that follow the block's size can follow it.
    /// </summary>
    public sealed class GlyphBlockProvider
    {
        private readonly TextBlockRenderer _renderer;

        internal GlyphBlockProvider(TextBlockRenderer renderer)
        {
            _renderer = renderer;
        }

        public event Action Changed;

        /// <summary>The text laid out: the renderer's text with its markup taken out.</summary>
        public string Text
        {
            get { return _renderer.DisplayText; }
        }

        /// <summary>The size the laid-out block takes.</summary>
        public Size Bounds
        {
            get { return _renderer.FormatBounds; }
        }

        internal void RaiseChanged()
        {
            Changed?.Invoke();
        }
    }
}
