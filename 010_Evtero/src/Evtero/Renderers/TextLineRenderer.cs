/*
 * Renders one unwrapped line. Measuring and both Draw paths use the glyph context's render
 * parameters for the whole Text. One Draw aligns through a reused Graphics.TextRenderer onto a
 * SpriteBatchManager; the override emits quads at top 0 through DrawLine. Number and Spacing are
 * integer views over Text and LetterSpacing.
 */
using Evtero.Graphics;

namespace Evtero.Renderers
{
    public class TextLineRenderer : TextRenderer
    {
        public TextLineRenderer()
        {
        }

        public TextLineRenderer(GlyphMapRenderContext context)
            : base(context)
        {
        }

        private int _number;
        private GlyphLineProvider _glyphLineProvider;

        public GlyphLineProvider GlyphLineProvider
        {
            get { return _glyphLineProvider ?? (_glyphLineProvider = new GlyphLineProvider(this)); }
        }

        public int Number
        {
            get { return _number; }
            set
            {
                _number = value;
                // Invariant culture keeps the digits the same in every locale, e.g. -1234 becomes
                // "-1234". Setting Text directly does not update Number.
                Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public int Spacing
        {
            // The cast truncates toward zero, e.g. 2.7 reads back as 2.
            get { return (int)LetterSpacing; }
            set { LetterSpacing = value; }
        }

        public bool Clip { get; set; }

        public DimensionSource DimensionSource { get; set; }

        public DimensionSourceScale DimensionSourceScale { get; set; }

        public HAlignment HorizontalAlignment { get; set; }

        public VAlignment VerticalAlignment { get; set; }

        private readonly Graphics.TextRenderer _glyphRenderer = new Graphics.TextRenderer();

        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Size size, SpriteBatchManager manager)
        {
            // The Size setter always marks layout dirty, so comparing first avoids remeasuring on
            // every frame.
            if (!Size.Equals(size))
                Size = size;
            _glyphRenderer.HorizontalAlignment = HorizontalAlignment;
            _glyphRenderer.VerticalAlignment = VerticalAlignment;
            return _glyphRenderer.Draw(Context.GetRenderParameters(Text), position, origin, transform, color, size, manager);
        }

        public override void Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Graphics.Batching.QuadBatch quadBatch)
        {
            DrawLine(Context.GetRenderParameters(Text), 0, position, origin, transform, color, quadBatch);
        }

        protected override Size MeasureText(string text)
        {
            return Context.GetRenderParameters(text).Bounds;
        }
    }
}
