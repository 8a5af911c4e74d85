/*
 * Base class for text renderers. Changes to Text, Size and the glyph settings in the shared
 * GlyphMapRenderContext all go through MarkDirty. MarkDirty flags the cached bounds and calls the
 * OnLayoutChanged hook, and TextBounds remeasures lazily through the subclass's MeasureText on its
 * next read. The glyph map's Changed event is wired to Invalidate, so glyph updates also dirty the
 * layout. DrawLine turns one laid-out line into quads.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Renderers
{
    public abstract class TextRenderer : ITextRenderer
    {
        private readonly GlyphMapRenderContext _context;
        /// <summary>
        /// Never null, because the setter turns null into an empty string.
        /// </summary>
        private string _text = string.Empty;
        private Size _size;
        private Size _textBounds;
        /// <summary>
        /// Starts dirty so the first TextBounds read measures.
        /// </summary>
        private bool _dirty = true;

        protected TextRenderer()
            : this(new GlyphMapRenderContext())
        {
        }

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
                // Null and empty count as equal. Setting the same text neither dirties the layout
                // nor raises TextChanged.
                if (_text == value)
                    return;
                _text = value;
                MarkDirty();
                if (TextChanged != null)
                    TextChanged(value);
            }
        }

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
                // Detaching from the old map stops its Changed event from dirtying this renderer
                // after it is replaced.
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
                // Marks dirty even when the size is unchanged.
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

        public Size TextBounds
        {
            get
            {
                if (_dirty)
                {
                    // Text is measured at most once per change: two reads with no change in
                    // between measure only once.
                    _textBounds = MeasureText(_text);
                    _dirty = false;
                }
                return _textBounds;
            }
        }

        protected abstract Size MeasureText(string text);

        public abstract void Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Graphics.Batching.QuadBatch quadBatch);

        protected static void DrawLine(TextLineRenderParameters line, float top, Vector2D position, Vector2D origin, Matrix2D transform, Color color, Graphics.Batching.QuadBatch quadBatch)
        {
            var glyphs = line.Glyphs;
            if (glyphs == null || glyphs.Length == 0)
                return;
            // Four vertices per glyph, e.g. 5 glyphs need 20.
            var vertices = new VertexPosition2DColorTexture[glyphs.Length * 4];
            Graphics.TextRenderer.GlyphQuads(line, 0, top, color, vertices);
            // Empty lines return earlier, so a batch is never begun with zero glyphs.
            quadBatch.BeginBatch(line.Texture, glyphs.Length);
            quadBatch.AddQuads(vertices, glyphs.Length, ref position, ref origin, ref transform, ref color);
        }

        protected virtual void OnLayoutChanged()
        {
        }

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
