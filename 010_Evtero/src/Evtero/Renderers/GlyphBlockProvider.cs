/*
 * Read-only view over a TextBlockRenderer's display text and formatted bounds. The renderer calls
 * RaiseChanged on every layout change, so Changed subscribers know when to read them again.
 */
using System;

namespace Evtero.Renderers
{
    public sealed class GlyphBlockProvider
    {
        private readonly TextBlockRenderer _renderer;

        internal GlyphBlockProvider(TextBlockRenderer renderer)
        {
            _renderer = renderer;
        }

        public event Action Changed;

        public string Text
        {
            get { return _renderer.DisplayText; }
        }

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
