/*
 * Reads an image stream into a texture using the game platform's image provider, then wraps the
 * texture as a sprite frame sheet. A null stream or a null texture yields null.
 */
using System.IO;
using Evtero;
using Evtero.Content;
using Evtero.Media;
using Evtero.Sprite;

namespace BRITEVEX.FeatureMachineCommon.Bootstrap.Factories {
    using Game = Evtero.Game;

    public class SpriteFrameSheetFactory : ISpriteFrameSheetFactory {
        private readonly Game _game;

        public SpriteFrameSheetFactory(Game game) {
            _game = game;
        }

        public SpriteFrameSheet Create(Stream stream) {
            if (stream == null) {
                return null;
            }

            // The using block disposes the stream after reading, so the caller cannot reuse a
            // stream it passed in.
            using (stream) {
                var texture = TextureReader.ReadTexture(stream, _game.Platform.GetMediaProvider(typeof(IImageProvider)) as IImageProvider, _game.Platform);
                return texture != null ? SpriteFrameSheet.Create(texture) : null;
            }
        }
    }
}
