/*
 * A multiline label whose glyphs come from a TrueType glyph map source named by FontName. Bold and
 * Size are kept in fields and pushed to the glyph map when it exists, so they can be set before
 * loading; loading fetches the map with the current PremultAlpha and applies the stored values.
 */
using Evtero.Content;
using Evtero.Graphics;

namespace Evtero.Scene
{
    public class MultilineTTFSceneObject : MultilineTextLabel
    {
        private static readonly PropertyMap _propertyMap = ReflectComponent.CreatePropertyMap<MultilineTTFSceneObject>();
        protected override PropertyMap GetPropertyMap()
        {
            return _propertyMap;
        }
        
        private bool _bold;
        private int _size;        
        private TTFGlyphMap _glyphMap;
        
        public MultilineTTFSceneObject()
        {
        }

        public MultilineTTFSceneObject(Game game, IContentManager manager, string fontName)
            : base(game, manager, fontName)
        {
            PremultAlpha = true;
            // No glyph map exists yet, so this only stores 16 in the field for the load to apply.
            Size = 16;
        }

        protected override void RegisterProperties(PropertyMap map)
        {
            map.Register<MultilineTTFSceneObject, int>(
                "FontSize",
                (o, v) => o.Size = v,
                o => o._size);
            map.Register<MultilineTTFSceneObject, bool>(
                "PremultAlpha",
                (o, v) => o.PremultAlpha = v,
                o => o.PremultAlpha);
            map.Register<MultilineTTFSceneObject, bool>(
                "Bold",
                (o, v) => o.Bold = v,
                o => o._bold);
            base.RegisterProperties(map);
        }
        
        public bool PremultAlpha { get; set; }
        
        public bool Bold 
        {
            get { return _bold;}
            set
            {
                // Unchanged values are ignored, so the glyph map is only touched on a real change.
                if(_bold != value)
                {
                    _bold = value;

                    if(_glyphMap != null)
                    {
                        _glyphMap.Bold = value;
                    }
                }
            }
        }        

        public int Size 
        {
            get { return _size;}
            set
            {
                if(_size != value)
                {
                    _size = value;

                    if(_glyphMap != null)
                    {
                        _glyphMap.Size = value;
                    }
                }
            }
        }

        protected override void LoadComponentGfxContent()
        {
            base.LoadComponentGfxContent();

            if (!string.IsNullOrEmpty(FontName))
            {
                var source = ContentManager.Load<TTFGlyphMapSource>(FontName);
                if(source != null)
                {
                    // PremultAlpha is read only here, so changing it later takes effect on the
                    // next load.
                    _glyphMap = source.GetGlyphMap(PremultAlpha);
                    _glyphMap.Bold = _bold;
                    _glyphMap.Size = _size;                 
                }
                // If the source is null, the renderer receives the previously loaded map, or null
                // on the first load.
                TextRenderer.GlyphMap = _glyphMap;
            }            
        }

    }
}
