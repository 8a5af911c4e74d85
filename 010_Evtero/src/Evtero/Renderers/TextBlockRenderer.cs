/*
 * Renders word-wrapped multi-line text. The optional creator turns Text into a MarkUp, which is
 * cached until the next layout change; the markup's text is what gets measured and drawn.
 * MeasureText and Draw both tokenize it and wrap it against Size. OnLayoutChanged drops the cached
 * markup and notifies the GlyphBlockProvider, if one has been created.
 */
using Evtero.Glyph;
using Evtero.TextUtils;

namespace Evtero.Renderers
{
    public class TextBlockRenderer : TextRenderer
    {
        private static readonly StringTokenizer Tokenizer = new StringTokenizer();
        private readonly ITextFormater _formater = new WrapTextFormater();
        private GlyphBlockProvider _glyphBlockProvider;
        private IMarkupCreator _markupCreator;
        private MarkUp _markUp;

        public GlyphBlockProvider GlyphBlockProvider
        {
            // Created on first access; until then, layout changes notify nobody.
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
                // Invalidate runs OnLayoutChanged, which clears the cached markup so the new
                // creator applies on the next read.
                Invalidate();
            }
        }

        public MarkUp MarkUp
        {
            get
            {
                if (_markUp == null)
                    _markUp = _markupCreator != null ? _markupCreator.Create(Text) : new MarkUp(Text, null);
                return _markUp;
            }
        }

        public string DisplayText
        {
            get { return MarkUp.Text; }
        }

        public override string VisualText
        {
            get { return DisplayText; }
        }

        public Size FormatBounds
        {
            get { return TextBounds; }
        }

        protected override Size MeasureText(string text)
        {
            // MarkUp is built from Text, not from this argument. TextBounds always passes Text, so
            // the two agree.
            if (_markupCreator != null && !string.IsNullOrEmpty(text))
                text = MarkUp.Text;
            // Empty text keeps the full width with zero height, e.g. Size 200×50 measures as
            // 200×0.
            if (string.IsNullOrEmpty(text))
                return new Size(Size.Width, 0);
            return _formater.FormatLines(Tokenizer.Tokenize(text), Context, Size, false).Bounds;
        }

        public override void Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Graphics.Batching.QuadBatch quadBatch)
        {
            if (string.IsNullOrEmpty(DisplayText))
                return;
            float top = 0;
            foreach (var line in _formater.FormatLines(Tokenizer.Tokenize(DisplayText), Context, Size, false).Lines)
            {
                DrawLine(line, top, position, origin, transform, color, quadBatch);
                // Lines stack by their own advance, e.g. advances of 20 put lines at tops 0, 20
                // and 40.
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
