/*
 * Text edit that draws with a bitmap GlyphMap loaded by FontName.
 */
using System;
using Evtero.Graphics;
using Evtero.Events;
using Evtero.IO;
using Evtero.Actions;
using Evtero.Input;

namespace Evtero.SceneV2.Widgets
{
    public class TextEdit : BaseTextEdit
    {
        static PropertyMap propertyMap = CreatePropertyMap<TextEdit>();
        protected override PropertyMap GetPropertyMap ()
        {
            return propertyMap;
        }

        public TextEdit(){}
        public TextEdit (Game game, Evtero.Content.IContentManager contentManager)
            : base (game, contentManager)
        {}

        protected override void LoadComponentGfxContent ()
        {
            // The glyph map is set on the renderer before the base load runs; with no FontName the
            // renderer is left as it was.
            if (!String.IsNullOrEmpty (FontName)) {
                this.TextLineRenderer.GlyphMap = ContentManager.Load<GlyphMap> (FontName);
            }
            base.LoadComponentGfxContent ();
        }
    }
}
