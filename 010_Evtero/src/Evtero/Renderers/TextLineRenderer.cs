using Evtero.Graphics;

namespace Evtero.Renderers
{
    /// <summary>One line of text: its bounds are the sum of the glyph advances by the glyph map's line height.</summary>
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

        /// <summary>What the line lays out (its text shown).</summary>
        public GlyphLineProvider GlyphLineProvider
        {
            get { return _glyphLineProvider ?? (_glyphLineProvider = new GlyphLineProvider(this)); }
        }

        /// <summary>A number shown as the line's text (a badge's count); the number last set.</summary>
        public int Number
        {
            get { return _number; }
            set
            {
                _number = value;
                Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Pixels between letters (a text label's "Spacing").</summary>
        public int Spacing
        {
            get { return (int)LetterSpacing; }
            set { LetterSpacing = value; }
        }

        /// <summary>Whether the text is cut at the box (Size) it is laid in.</summary>
        public bool Clip { get; set; }

        public DimensionSource DimensionSource { get; set; }

        public DimensionSourceScale DimensionSourceScale { get; set; }

        public HAlignment HorizontalAlignment { get; set; }

        public VAlignment VerticalAlignment { get; set; }

        private readonly Graphics.TextRenderer _glyphRenderer = new Graphics.TextRenderer();

        /// <summary>
        /// Lays the line into the box of the given size (Size follows it) and draws its glyphs' quads into the sprite
        /// batch, placed in the box by the alignments (the older text labels' form).
        /// </summary>
        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Size size, SpriteBatchManager manager)
        {
            if (!Size.Equals(size))
                Size = size;
            _glyphRenderer.HorizontalAlignment = HorizontalAlignment;
            _glyphRenderer.VerticalAlignment = VerticalAlignment;
            return _glyphRenderer.Draw(Context.GetRenderParameters(Text), position, origin, transform, color, size, manager);
        }

        /// <summary>
        /// Draws the line into the quad batch: one quad on the glyph map's texture per glyph, its glyph's width and
        /// the line's height, the pen moving by the glyph's advance (the glyphs carry no texture rectangles here).
        /// </summary>
        public override void Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Graphics.Batching.QuadBatch quadBatch)
        {
            var parameters = Context.GetRenderParameters(Text);
            var glyphs = parameters.Glyphs;
            if (glyphs.Length == 0)
                return;
            var vertices = new VertexPosition2DColorTexture[glyphs.Length * 4];
            Graphics.TextRenderer.GlyphQuads(parameters, 0, 0, color, vertices);
            quadBatch.BeginBatch(parameters.Texture, glyphs.Length);
            quadBatch.AddQuads(vertices, glyphs.Length, ref position, ref origin, ref transform, ref color);
        }

        protected override Size MeasureText(string text)
        {
            return Context.GetRenderParameters(text).Bounds;
        }
    }
}
