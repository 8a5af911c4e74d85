/*
 * A multiline label that loads a plain GlyphMap asset named by FontName and hands it to the text
 * renderer before the base graphics load runs.
 */
using Evtero.Content;
using Evtero.Graphics;

namespace Evtero.Scene
{
    public class MultilineTextSceneObject : MultilineTextLabel
    {
        private static readonly PropertyMap _propertyMap = ReflectComponent.CreatePropertyMap<MultilineTextSceneObject>();
        protected override PropertyMap GetPropertyMap()
        {
            return _propertyMap;
        }

        public MultilineTextSceneObject()
        {
        }

        public MultilineTextSceneObject(Game game, IContentManager manager, string fontName)
            : base(game, manager, fontName)
        {
        }

        protected override void LoadComponentGfxContent()
        {
            // With no font name the renderer keeps whatever glyph map it already has.
            if (!string.IsNullOrEmpty(FontName))
            {
                TextRenderer.GlyphMap = ContentManager.Load<GlyphMap>(FontName);
            }
            base.LoadComponentGfxContent();
        }
        
    }
}
