/*
 * Read-only view of a TextLineRenderer's visual text, created lazily by that renderer.
 */
namespace Evtero.Renderers
{
    public sealed class GlyphLineProvider
    {
        private readonly TextLineRenderer _renderer;

        internal GlyphLineProvider(TextLineRenderer renderer)
        {
            _renderer = renderer;
        }

        public string Text
        {
            get { return _renderer.VisualText; }
        }
    }
}
