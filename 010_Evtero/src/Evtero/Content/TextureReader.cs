using System.IO;
using Evtero.Media;
using Evtero.Graphics;
using Evtero.Images;

namespace Evtero.Content
{
    /// <summary>Makes textures on the platform's graphics device from decoded images or from encoded image streams.</summary>
    public class TextureReader
    {
        /// <summary>
        /// Decodes the stream with the image provider and puts the picture in a new texture; null when there is no
        /// stream or provider, or the provider cannot decode it. The stream stays open unless leaveOpen is false.
        /// </summary>
        public static Texture2D ReadTexture(Stream stream, IImageProvider provider, IPlatform platform,
            string name = "", ImageOption option = default(ImageOption), bool leaveOpen = true)
        {
            if (stream == null || provider == null)
                return null;
            try
            {
                if (stream.CanSeek)
                    stream.Position = 0;
                var image = provider.Decode(stream, option);
                return image != null ? ReadTexture(image, platform, name) : null;
            }
            finally
            {
                if (!leaveOpen)
                    stream.Dispose();
            }
        }

        /// <summary>As above, with the image decoder of the platform's content providers.</summary>
        public static Texture2D ReadTexture(Stream stream, IContentProvidersFactory providers, IPlatform platform,
            string name = "", ImageOption option = default(ImageOption), bool leaveOpen = true)
        {
            return ReadTexture(stream, providers == null ? null : providers.GetImageProvider(), platform, name, option, leaveOpen);
        }

        /// <summary>
        /// Reads the reader's image stream into the texture given (a texture whose graphics context was lost gets its
        /// pixels back, so the same size is expected), or into a new texture when none is given; null when the stream
        /// cannot be decoded. A TypeReaderContext reads with its support's game and image decoder.
        /// </summary>
        public object ReadObject(ContentReader reader, object instance)
        {
            var context = reader as TypeReaderContext;
            var game = context != null && context.Support != null ? context.Support.Game
                : (reader.ContentManager != null ? reader.ContentManager.Game : null);
            if (game == null)
                return null;
            var provider = context != null && context.Support != null ? context.Support.ImageProvider
                : game.Platform.GetMediaProvider<IImageProvider>();
            if (provider == null)
                return null;
            var stream = reader.BaseStream;
            if (stream.CanSeek)
                stream.Position = 0;
            var image = provider.Decode(stream);
            if (image == null)
                return null;
            var texture = instance as Texture2D;
            if (texture == null)
                return ReadTexture(image, game.Platform, reader.ResourceInfo != null ? reader.ResourceInfo.Name : "");
            try
            {
                if (image.GetWidth() != texture.Width || image.GetHeight() != texture.Height)
                    throw new InvalidDataException(string.Format("Image of {0}x{1} can't fill a texture of {2}x{3}",
                        image.GetWidth(), image.GetHeight(), texture.Width, texture.Height));
                texture.SetData(image.GetData());
                return texture;
            }
            finally
            {
                image.Dispose();
            }
        }

        /// <summary>Puts the image's pixels in a new texture of its size and format; the image is disposed unless disposeImage is false.</summary>
        public static Texture2D ReadTexture(Image image, IPlatform platform, string name = "", bool disposeImage = true)
        {
            if (image == null)
                return null;
            try
            {
                var texture = platform.GraphicsDevice.CreateTexture<Texture2D>(
                    image.GetFormat(), image.GetWidth(), image.GetHeight(), image.PremultipliedAlpha);
                texture.SetData(image.GetData());
                return texture;
            }
            finally
            {
                if (disposeImage)
                    image.Dispose();
            }
        }
    }
}
