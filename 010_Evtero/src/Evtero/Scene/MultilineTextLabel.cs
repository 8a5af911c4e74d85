/*
 * Abstract base for scene objects that draw wrapped, multi-line text. It owns a glyph render
 * context and a MultilineTextRenderer built on it, and exposes the renderer's layout settings by
 * name through the property map; subclasses load the glyph map named by FontName. The renderer's
 * bounds follow the model size: set on the first Initialize and refreshed in UpdateSelf whenever
 * the size dirty flag is up. Unloading graphics drops the glyph map, and disposing releases the
 * context.
 */
using Evtero.Content;
using Evtero.Graphics;

namespace Evtero.Scene
{
    public abstract class MultilineTextLabel : SceneObject
    {
        private string _fontName;
        private readonly GlyphMapRenderContext _context;
        private readonly MultilineTextRenderer _textRenderer;

        #region Constructors


        protected MultilineTextLabel()
        {
        }

        protected MultilineTextLabel(Game game, IContentManager manager, string fontName)
            : base(game, manager)
        {
            _context = new GlyphMapRenderContext();
            _fontName = fontName;
            // The renderer is built on this context, so the context lives as long as the label and
            // is disposed with it in Dispose.
            _textRenderer = new MultilineTextRenderer(_context);
        }

        #endregion
        
        #region Properties

        protected override void RegisterProperties(PropertyMap map)
        {
            map.Register<MultilineTextLabel, int>(
                "LineSpacing",
                (o, v) => o._textRenderer.LineSpacing = v,
                o => o._textRenderer.LineSpacing
            );
            map.Register<MultilineTextLabel, int>(
                "Spacing",
                (o, v) => o._textRenderer.LetterSpacing = v,
                o => o._textRenderer.LetterSpacing
            );
            map.Register<MultilineTextLabel, bool>(
                "HorizontalClip",
                (o, v) => o._textRenderer.HorizontalClip = v,
                o => o._textRenderer.HorizontalClip
            );
            map.Register<MultilineTextLabel, bool>(
                "VerticalClip",
                (o, v) => o._textRenderer.VerticalClip = v,
                o => o._textRenderer.VerticalClip
            );
            map.Register<MultilineTextLabel, bool>(
                "UseKerning",
                (o, v) => o._textRenderer.UseKerning = v,
                o => o._textRenderer.UseKerning);
            map.Register<MultilineTextLabel, bool>(
                "UseAdvance",
                (o, v) => o._textRenderer.UseAdvance = v,
                o => o._textRenderer.UseAdvance);
            // The property map is the only way to set the font name; the setter writes the field
            // directly, so it takes effect when a subclass next loads graphics content.
            map.Register<MultilineTextLabel, string>("FontName", (o, v) => o._fontName = v, o => o.FontName);
            map.Register<MultilineTextLabel, HAlignment>(
                "HAlignment",
                (o, v) => o._textRenderer.HorizontalAlignment = v,
                o => o._textRenderer.HorizontalAlignment);
            map.Register<MultilineTextLabel, VAlignment>(
                "VAlignment",
                (o, v) => o._textRenderer.VerticalAlignment = v,
                o => o._textRenderer.VerticalAlignment);
            map.Register<MultilineTextLabel, bool>(
                "VerticalJustify",
                (o, v) => o._textRenderer.VerticalJustify = v,
                o => o._textRenderer.VerticalJustify);
            // Text goes through the public property, which hands it straight to the renderer.
            map.Register<MultilineTextLabel, string>("Text", (o, v) => o.Text = v, o => o.Text);
            map.Register<MultilineTextLabel, DimensionSource>(
                "DimensionSource",
                (o, v) => o._textRenderer.DimensionSource = v,
                o => o._textRenderer.DimensionSource);
            map.Register<MultilineTextLabel, DimensionSourceScale>(
                "DimensionSourceScale",
                (o, v) => o._textRenderer.DimensionSourceScale = v,
                o => o._textRenderer.DimensionSourceScale);
            base.RegisterProperties(map);
        }

        public string Text
        {
            get { return _textRenderer.Text; }
            set { _textRenderer.Text = value; }
        }

        public string FontName
        {
            get { return _fontName; }
        }

        public MultilineTextRenderer TextRenderer
        {
            get { return _textRenderer; }
        }

        #endregion        
        #region Methods

        public override void Initialize()
        {
            // Guarded so a repeated call neither reinitializes the base nor resets the bounds.
            if (!IsInitialized)
            {
                base.Initialize();
                // Without this the renderer would have no layout bounds until the size next
                // changes, since UpdateSelf only reacts to a size change.
                _textRenderer.Bounds = Model.size;
            }
        }

        protected override void UpdateSelf(GameTime time)
        {
            base.UpdateSelf(time);
            // Checking the dirty flag avoids resetting the bounds every frame; only a size change
            // re-applies them.
            if ((Model.Dirty & SceneObjectModel.DirtyFlags.Size) != 0)
            {
                _textRenderer.Bounds = Model.Size;
            }
        }

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            // Returns whatever the renderer reports, drawing at the model's world position,
            // origin, transform and color within its size.
            return _textRenderer.Draw(Model.worldPosition, Model.origin, Model.worldTransform, Model.worldColor, Model.size, manager);
        }

        protected override void UnloadComponentGfxContent()
        {
            // The renderer keeps no glyph map after unload; a subclass load assigns a new one.
            _textRenderer.GlyphMap = null;
            base.UnloadComponentGfxContent();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Only on explicit disposal, after the base has disposed.
                _context.Dispose();
            }
        }

        #endregion
    }
}
