using System;
using Evtero.Graphics;

namespace Evtero.Renderers
{
    /// <summary>
    /// Keeps a text and the glyph map it is shown with; TextBounds is worked out from the glyph metrics
    /// (again after the text, the glyph map, its glyphs or the Size change). Size is the box the text is laid in.
    /// TextChanged gets the new text. Draw puts its glyphs' quads into the frame's quad batch.
    /// </summary>
    public abstract class TextRenderer : ITextRenderer
    {
        private readonly GlyphMapRenderContext _context;
        private string _text = string.Empty;
        private Size _size;
        private Size _textBounds;
        private bool _dirty = true;

        protected TextRenderer()
            : this(new GlyphMapRenderContext())
        {
        }

        /// <summary>A renderer laying its text out with the given context (a scene object's own).</summary>
        protected TextRenderer(GlyphMapRenderContext context)
        {
            _context = context;
        }

        public event Action<string> TextChanged;

        protected GlyphMapRenderContext Context
        {
            get { return _context; }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                value = value ?? string.Empty;
                if (_text == value)
                    return;
                _text = value;
                MarkDirty();
                if (TextChanged != null)
                    TextChanged(value);
            }
        }

        /// <summary>The text as it is drawn (a renderer that reads markup takes its tags out).</summary>
        public virtual string VisualText
        {
            get { return Text; }
        }

        public AbstractGlyphMap GlyphMap
        {
            get { return _context.GlyphMap; }
            set
            {
                if (_context.GlyphMap == value)
                    return;
                if (_context.GlyphMap != null)
                    _context.GlyphMap.Changed -= Invalidate;
                _context.GlyphMap = value;
                if (value != null)
                    value.Changed += Invalidate;
                MarkDirty();
            }
        }

        public Size Size
        {
            get { return _size; }
            set
            {
                _size = value;
                MarkDirty();
            }
        }

        public float LetterSpacing
        {
            get { return _context.LetterSpacing; }
            set { _context.LetterSpacing = value; MarkDirty(); }
        }

        public bool UseKerning
        {
            get { return _context.UseKerning; }
            set { _context.UseKerning = value; MarkDirty(); }
        }

        public bool UseAdvance
        {
            get { return _context.UseAdvance; }
            set { _context.UseAdvance = value; MarkDirty(); }
        }

        /// <summary>Width and height the text takes with the current glyph map.</summary>
        public Size TextBounds
        {
            get
            {
                if (_dirty)
                {
                    _textBounds = MeasureText(_text);
                    _dirty = false;
                }
                return _textBounds;
            }
        }

        protected abstract Size MeasureText(string text);

        /// <summary>Draws the laid-out text into the quad batch, one quad per glyph.</summary>
        public abstract void Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Graphics.Batching.QuadBatch quadBatch);

        /// <summary>Called each time the laid-out text may have changed (text, glyph map, box, spacing).</summary>
        protected virtual void OnLayoutChanged()
        {
        }

        /// <summary>Marks the laid-out text for measuring again (a subclass's own layout settings changed).</summary>
        protected void Invalidate()
        {
            MarkDirty();
        }

        private void MarkDirty()
        {
            _dirty = true;
            OnLayoutChanged();
        }
    }
}
