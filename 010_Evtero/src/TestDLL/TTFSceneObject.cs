/*
 * A text label drawn from a TrueType glyph map. Bold and Size are stored on the object and pushed
 * into the glyph map whenever one exists. LoadComponentGfxContent loads the font source named by
 * FontName and asks it for a glyph map using the current PremultAlpha. It then applies the stored
 * bold and size and gives the map to the text line renderer.
 */
using Evtero.Graphics;

namespace Evtero.Scene
{
    public class TTFSceneObject : BaseTextLabel
    {
        static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<TTFSceneObject>();

        /// <summary>
        /// Read only when the glyph map is created, so a change after loading has no effect until
        /// content is loaded again.
        /// </summary>
        public bool PremultAlpha { get; set; }
        private bool _bold = false;

        public bool Bold
        {
            get { return _bold; }
            set
            {
                // Only a real change is stored and forwarded; before loading, the value is just
                // remembered and applied in LoadComponentGfxContent.
                if (_bold != value)
                {
                    _bold = value;
                    if (_glyphMap != null)
                        _glyphMap.Bold = value;
                }
            }
        }

        private int _size = 0;
        private TTFGlyphMap _glyphMap;

        public int Size
        {
            get { return _size; }
            set
            {
                if (_size != value)
                {
                    _size = value;
                    if (_glyphMap != null)
                        _glyphMap.Size = value;
                }
            }
        }

        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }

        protected override void RegisterProperties(PropertyMap map)
        {
            // FontSize is the key for Size; these getters read the backing fields directly.
            map.Register<TTFSceneObject, int>("FontSize", (o, v) => o.Size = v, o => o._size, 0);
            map.Register<TTFSceneObject, bool>("PremultAlpha", (o, v) => o.PremultAlpha = v, o => o.PremultAlpha, false);
            map.Register<TTFSceneObject, bool>("Bold", (o, v) => o.Bold = v, o => o._bold, false);
            base.RegisterProperties(map);
        }

        public TTFSceneObject()
        {
        }

        public TTFSceneObject(
            Game game,
            Content.IContentManager contentManager,
            string fontName)
            : base(game, contentManager, fontName)
        {
            // A constructed label starts with premultiplied alpha and size 16, while the
            // registered defaults are false and 0.
            PremultAlpha = true;
            Size = 16;
        }

        protected override void LoadComponentGfxContent()
        {
            // Base content is loaded before the glyph map is assigned.
            base.LoadComponentGfxContent();
            if (!string.IsNullOrEmpty(FontName))
            {
                TTFGlyphMapSource source = ContentManager.Load<TTFGlyphMapSource>(FontName, null);
                // If the source fails to load, _glyphMap keeps its previous value, and that value
                // is still assigned to the renderer below.
                if (source != null)
                {
                    _glyphMap = source.GetGlyphMap(PremultAlpha);
                    _glyphMap.Bold = _bold;
                    _glyphMap.Size = _size;
                }
                TextLineRenderer.GlyphMap = _glyphMap;
            }
        }
    }
}
