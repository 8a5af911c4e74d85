using Evtero.Glyph;
using Evtero.Graphics;
using Evtero.TextUtils;

namespace Evtero.Renderers
{
    /// <summary>
    /// A block of text wrapped word by word at the width of its Size (line breaks kept); its bounds are
    /// the widest line (at least the Size's width) by the lines' heights. A MarkupCreator, when given, reads the text
    /// first: what is laid out is its shown text (DisplayText, tags taken out), and MarkUp holds its coloured spans.
    /// GlyphBlockProvider.Changed tells when the laid-out block may have changed.
    /// </summary>
    public class TextBlockRenderer : TextRenderer
    {
        private static readonly StringTokenizer Tokenizer = new StringTokenizer();
        private readonly ITextFormater _formater = new WrapTextFormater();
        private GlyphBlockProvider _glyphBlockProvider;
        private IMarkupCreator _markupCreator;
        private MarkUp _markUp;

        public GlyphBlockProvider GlyphBlockProvider
        {
            get { return _glyphBlockProvider ?? (_glyphBlockProvider = new GlyphBlockProvider(this)); }
        }

        public IMarkupCreator MarkupCreator
        {
            get { return _markupCreator; }
            set
            {
                if (_markupCreator == value)
                    return;
                _markupCreator = value;
                Invalidate();
            }
        }

        /// <summary>The text as the markup creator read it (the text as written when there is none).</summary>
        public MarkUp MarkUp
        {
            get
            {
                if (_markUp == null)
                    _markUp = _markupCreator != null ? _markupCreator.Create(Text) : new MarkUp(Text, null);
                return _markUp;
            }
        }

        /// <summary>The text laid out: the text with its markup taken out.</summary>
        public string DisplayText
        {
            get { return MarkUp.Text; }
        }

        public override string VisualText
        {
            get { return DisplayText; }
        }

        /// <summary>The size the formatted block takes (the wrapped lines' bounds).</summary>
        public Size FormatBounds
        {
            get { return TextBounds; }
        }

        protected override Size MeasureText(string text)
        {
            if (_markupCreator != null && !string.IsNullOrEmpty(text))
                text = MarkUp.Text;
            if (string.IsNullOrEmpty(text))
                return new Size(Size.Width, 0);
            return _formater.FormatLines(Tokenizer.Tokenize(text), Context, Size, false).Bounds;
        }

        /// <summary>Draws the wrapped lines into the quad batch, each line below the one before by its advance.</summary>
        public override void Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Graphics.Batching.QuadBatch quadBatch)
        {
            if (string.IsNullOrEmpty(DisplayText))
                return;
            float top = 0;
            foreach (var line in _formater.FormatLines(Tokenizer.Tokenize(DisplayText), Context, Size, false).Lines)
            {
                if (line.Glyphs != null && line.Glyphs.Length > 0)
                {
                    var vertices = new VertexPosition2DColorTexture[line.Glyphs.Length * 4];
                    Graphics.TextRenderer.GlyphQuads(line, 0, top, color, vertices);
                    quadBatch.BeginBatch(line.Texture, line.Glyphs.Length);
                    quadBatch.AddQuads(vertices, line.Glyphs.Length, ref position, ref origin, ref transform, ref color);
                }
                top += line.LineAdvance;
            }
        }

        protected override void OnLayoutChanged()
        {
            _markUp = null;
            if (_glyphBlockProvider != null)
                _glyphBlockProvider.RaiseChanged();
        }
    }
}
