namespace Evtero.Renderers
{
    /// <summary>What a text line renderer lays out (as GlyphBlockProvider for a block): the text shown.</summary>
    public sealed class GlyphLineProvider
    {
        private readonly TextLineRenderer _renderer;

        internal GlyphLineProvider(TextLineRenderer renderer)
        {
            _renderer = renderer;
        }

        /// <summary>The text laid out on the line.</summary>
        public string Text
        {
            get { return _renderer.VisualText; }
        }
    }
}
