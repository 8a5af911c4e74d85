/*
 * A text label drawn with a prebuilt GlyphMap: LoadComponentGfxContent loads the map named by
 * FontName and gives it to the text line renderer before the base class loads its own content.
 */
using System;
using Evtero.Graphics;
namespace Evtero.Scene
{
    public class TextSceneObject : BaseTextLabel
    {
        static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<TextSceneObject>();

        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }

        #region Constructors

        public TextSceneObject()
        {
        }

        public TextSceneObject(
            Game game,
            Content.IContentManager manager,
            String fontName)
            : base(game, manager, fontName)
        {
        }

        #endregion

        protected override void LoadComponentGfxContent()
        {
            // With no font name, the renderer's glyph map is left as it was.
            if (!string.IsNullOrEmpty(FontName))
            {
                TextLineRenderer.GlyphMap = ContentManager.Load<GlyphMap>(FontName, null);
            }
            base.LoadComponentGfxContent();
        }
    }
}
