/*
 * Measures wrapped text. Settings are forwarded to a GlyphMapRenderContext, and changes that
 * affect layout set a dirty flag. TextBounds tokenizes the text and formats it into lines against
 * Bounds only while the flag is set, then caches the result. The glyph map's Changed event is
 * followed, so changes the map reports also force a new layout.
 */
using Evtero.TextUtils;

namespace Evtero.Graphics
{
    public class MultilineTextRenderer
    {
        /// <summary>
        /// One tokenizer shared by all instances.
        /// </summary>
        private static readonly StringTokenizer Tokenizer = new StringTokenizer();
        private readonly ITextFormater _formater = new WrapTextFormater();
        private readonly GlyphMapRenderContext _context;
        private string _text = string.Empty;
        private Size _bounds;
        private Size _textBounds;
        /// <summary>
        /// Starts true, so the first TextBounds read always formats.
        /// </summary>
        private bool _dirty = true;
        private bool _verticalClip;

        public MultilineTextRenderer(GlyphMapRenderContext context)
        {
            _context = context;
        }

        public string Text
        {
            get { return _text; }
            set
            {
                // Null is stored as empty text, and setting the same text keeps the cached layout.
                value = value ?? string.Empty;
                if (_text != value)
                {
                    _text = value;
                    _dirty = true;
                }
            }
        }

        public AbstractGlyphMap GlyphMap
        {
            get { return _context.GlyphMap; }
            set
            {
                // Moves the Changed subscription from the old map to the new one, so only the
                // current map can invalidate the layout.
                if (_context.GlyphMap == value)
                    return;
                if (_context.GlyphMap != null)
                    _context.GlyphMap.Changed -= Invalidate;
                _context.GlyphMap = value;
                if (value != null)
                    value.Changed += Invalidate;
                _dirty = true;
            }
        }

        public Size Bounds
        {
            get { return _bounds; }
            set
            {
                if (!_bounds.Equals(value))
                {
                    _bounds = value;
                    _dirty = true;
                }
            }
        }

        public int LineSpacing
        {
            get { return _context._lineSpacing; }
            // These setters mark the layout dirty even when the value does not change.
            set { _context._lineSpacing = value; _dirty = true; }
        }

        public int LetterSpacing
        {
            get { return (int)_context.LetterSpacing; }
            set { _context.LetterSpacing = value; _dirty = true; }
        }

        public bool UseKerning
        {
            get { return _context.UseKerning; }
            set { _context.UseKerning = value; _dirty = true; }
        }

        public bool UseAdvance
        {
            get { return _context.UseAdvance; }
            set { _context.UseAdvance = value; _dirty = true; }
        }

        /// <summary>
        /// HorizontalClip and the alignment and dimension settings below do not set the dirty flag
        /// and are not read by TextBounds.
        /// </summary>
        public bool HorizontalClip { get; set; }

        public bool VerticalClip
        {
            get { return _verticalClip; }
            set { _verticalClip = value; _dirty = true; }
        }

        public HAlignment HorizontalAlignment { get; set; }

        public VAlignment VerticalAlignment { get; set; }

        public bool VerticalJustify { get; set; }

        public DimensionSource DimensionSource { get; set; }

        public DimensionSourceScale DimensionSourceScale { get; set; }

        public Size TextBounds
        {
            get
            {
                if (_dirty)
                {
                    // Empty text or a missing glyph map gives the Bounds width with zero height,
                    // without running the formatter.
                    _textBounds = string.IsNullOrEmpty(_text) || _context.GlyphMap == null
                        ? new Size(_bounds.Width, 0)
                        : _formater.FormatLines(Tokenizer.Tokenize(_text), _context, _bounds, _verticalClip).Bounds;
                    _dirty = false;
                }
                return _textBounds;
            }
        }

        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Size size, SpriteBatchManager manager)
        {
            Bounds = size;
            return false;
        }

        /// <summary>
        /// Handler for the glyph map's Changed event.
        /// </summary>
        private void Invalidate()
        {
            _dirty = true;
        }
    }
}
