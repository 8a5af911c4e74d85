/*
 * Decodes an image stream into a texture through the platform's image provider and wraps it as a
 * sprite frame sheet. A null stream or a null texture yields null. The stream is disposed once
 * read, so the caller hands over its ownership.
 */
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Images;
using Evtero.Media;
using Evtero.Sprite;
using System.IO;

namespace SYDENOR.Common.View.Sprite
{
    public class SpriteFrameSheetFactory : ISpriteFrameSheetFactory
    {
        private readonly Game _game;

        public SpriteFrameSheetFactory(Game game)
        {
            _game = game;
        }

        public SpriteFrameSheet Create(Stream stream)
        {
            if (stream == null)
                return null;

            using (stream)
            {
                var texture = TextureReader.ReadTexture(stream,
                    _game.Platform.GetMediaProvider(typeof(IImageProvider)) as IImageProvider,
                    _game.Platform, string.Empty, default(ImageOption), false);

                return texture != null ? SpriteFrameSheet.Create(texture) : null;
            }
        }
    }
}
