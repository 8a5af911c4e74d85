using System.IO;
using Evtero;
using Evtero.Content;
using Evtero.Media;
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
    }
}
