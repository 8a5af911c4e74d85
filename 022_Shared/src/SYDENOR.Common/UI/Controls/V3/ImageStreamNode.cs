using System.IO;
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Media;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Sprite;

namespace SYDENOR.Common.UI.Controls.V3
{
    /// <summary>
    /// A sprite node showing a picture given as an encoded stream (a downloaded asset): SetStream decodes it with
    /// the platform's image provider and shows it; a stream that cannot be decoded leaves the node empty.
    /// The stream stays the caller's.
    /// </summary>
    public class ImageStreamNode : SpriteReferenceNode
    {
        public ImageStreamNode(Game game) : base(game)
        {
        }

        public ImageStreamNode SetStream(Stream stream)
        {
            var texture = TextureReader.ReadTexture(stream, Game.Platform.GetMediaProvider<IImageProvider>(), Game.Platform);
            SpriteFrameSheetReference = texture != null ? SpriteFrameSheet.Create(texture) : null;
            return this;
        }

        /// <summary>Places the picture in a box of the given size: how it stretches, which way it may scale,
        /// where it aligns in the box, and whether what falls outside the box is cut off.</summary>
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
