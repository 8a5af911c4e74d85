/*
 * Sprite node whose image is decoded from a stream, with fluent setters that return the node for
 * chaining. SetStream reads a texture with the platform's image provider and wraps it in a frame
 * sheet. SetRenderSettings sets the normal sprite renderer's size, stretching, alignment and
 * clipping.
 */
using System.IO;
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Media;
using Evtero.Renderers;
using Evtero.Scene.V3;

namespace SYDENOR.Common.UI.Controls.V3
{
    public class ImageStreamNode : SpriteReferenceNode
    {
        public ImageStreamNode(Game game) : base(game)
        {
        }

        public ImageStreamNode SetStream(Stream stream)
        {
            var texture = TextureReader.ReadTexture(stream, Game.Platform.GetMediaProvider<IImageProvider>(), Game.Platform);
            // When no texture can be read, the sheet is cleared and the node shows nothing.
            SpriteFrameSheetReference = texture != null ? SpriteFrameSheet.Create(texture) : null;
            return this;
        }

        public ImageStreamNode SetRenderSettings(Size size, StretchMode stretchMode, StretchDirection stretchDirection,
            HAlignment hAlignment, VAlignment vAlignment, bool clipToBounds)
        {
            var renderer = NormalSpriteRenderer;
            renderer.Size = size;
            renderer.StretchMode = stretchMode;
            renderer.StretchDirection = stretchDirection;
            renderer.HorizontalAlignment = hAlignment;
            renderer.VerticalAlignment = vAlignment;
            renderer.ClipToBounds = clipToBounds;
            return this;
        }
    }
}
