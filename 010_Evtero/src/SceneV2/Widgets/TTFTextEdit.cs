/*
 * Text edit that draws with a TTF glyph map. Font size and bold are stored in fields at any time
 * and copied into the glyph map when one exists. The glyph map is created when graphics content
 * loads, using the PremultAlpha value in effect at that moment, and then handed to the text
 * renderer.
 */
using System;
using Evtero.Scene;
using Evtero.Graphics;
using Evtero.Events;
using Evtero.IO;
using Evtero.Actions;
using Evtero.Input;

namespace Evtero.SceneV2.Widgets
{
    public class TTFTextEdit : BaseTextEdit
    {
        private bool _bold;
        private Int32 _size;
        private TTFGlyphMap _glyphMap;
		
		readonly static PropertyMap propertyMap = CreatePropertyMap<TTFTextEdit> ();
        protected override PropertyMap GetPropertyMap ()
        {
            return propertyMap;
        }

        protected override void RegisterProperties (PropertyMap map)
        {
			// Getters read the fields directly, while setters go through the properties so a
			// loaded glyph map is updated too.
			map.Register<TTFTextEdit, Int32> ("FontSize", (o,v) => o.Size = v, o => o._size, 0);
			map.Register<TTFTextEdit, Boolean> ("PremultAlpha", (o, v) => o.PremultAlpha = v, o => o.PremultAlpha, false);
			map.Register<TTFTextEdit, Boolean> ("Bold", (o, v) => o.Bold = v, o => o._bold, false);
			
			base.RegisterProperties (map);
        }

        public Boolean PremultAlpha { get; set; }

        public Boolean Bold { 
            get {
                return _bold; 
            }
            set {
                if (_bold != value) {
                    _bold = value;
                    // Before content is loaded there is no glyph map; the stored value is applied
                    // in LoadComponentGfxContent.
                    if (_glyphMap != null)
                    {
                        _glyphMap.Bold = value;
                    }
                }
            }
        }

        public Int32 Size { 
            get {
                return _size; 
            }
            set {
                if(_size != value)
                {
                    _size = value;
                    if (_glyphMap != null)
                    {
                        _glyphMap.Size = value;
                    }
                }
            }
        }

        public TTFTextEdit (){}
        public TTFTextEdit (Game game, Evtero.Content.IContentManager contentManager)
            : base (game, contentManager)
        {
            PremultAlpha = true;
            // Goes through the property, so _size is 16 before any glyph map exists.
            this.Size = 16;
        }

        protected override void LoadComponentGfxContent ()
        {
            base.LoadComponentGfxContent ();

            if(!String.IsNullOrEmpty(this.FontName))
            {
                // Runs after base loading; with no FontName the renderer's glyph map is left
                // unchanged.
                var source = this.ContentManager.Load<TTFGlyphMapSource>(this.FontName);
                if (source != null)
                {
                    // PremultAlpha is read only here, so changing it later takes effect only on
                    // the next content load.
                    _glyphMap = source.GetGlyphMap(PremultAlpha);
                    _glyphMap.Bold = _bold;
                    _glyphMap.Size = _size;
                }
                // Assigned even when the source is null, in which case the renderer receives
                // whatever glyph map was loaded earlier, or null.
                this.TextLineRenderer.GlyphMap = this._glyphMap;
            }
        }
    }
}
