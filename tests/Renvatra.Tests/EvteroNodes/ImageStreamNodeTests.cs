/*
 * Stores named image streams in a ShinyWand image provider and reads back the ImageStreamNode for
 * each name. The decoded picture sets the node's texture size, a stream that cannot be decoded
 * leaves the node without a sheet, and disposing the store releases the textures.
 */
using System.Collections.Generic;
using System.IO;
using BRITEVEX.ShinyWand.Assets;
using Evtero.Content;
using Evtero.Media;
using SYDENOR.Common.UI.Controls.V3;
using Xunit;

namespace Renvatra.Tests.EvteroNodes
{
    public class ImageStreamNodeTests
    {
        [Fact]
        public void Stored_assets_show_their_decoded_pictures_and_go_with_the_store()
        {
            var test = new NodeTestGame();
            MediaProviders.Of(test).Register(typeof(IImageProvider), new SizeTextImageProvider());
            var images = new ShinyWandImagesProvider(test.Game);

            images.Store(new Dictionary<string, Stream>
            {
                { "logo", SizeTextImageProvider.Encode(30, 10) },
                { "broken", new MemoryStream(new byte[] { 1, 2, 3 }) },
            });
            ImageStreamNode logo, broken;
            Assert.True(images.TryGet("logo", out logo));
            Assert.True(images.TryGet("broken", out broken));
            // The texture is taken before the store is disposed, so its state can be checked
            // afterward.
            var texture = logo.SpriteFrameSheetReference.Texture;
            images.Dispose();

            Assert.Equal(30, texture.Width);
            Assert.Null(broken.SpriteFrameSheetReference);
            Assert.True(texture.IsDisposed);
        }
    }
}
