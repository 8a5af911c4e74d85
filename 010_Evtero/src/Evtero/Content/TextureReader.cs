/*
 * Turns encoded image streams into Texture2D objects. The stream overloads rewind a seekable
 * stream, decode it with an image provider, and pass the decoded Image to the Image overload. That
 * overload creates a device texture with the image's format, size and alpha mode, uploads the
 * pixels, and by default disposes the image. ReadObject finds the game and the image provider
 * either from a TypeReaderContext's support or from the reader's content manager. It then builds a
 * new texture, or refills the given one, which must match the image size exactly.
 */
using System.IO;
using Evtero.Media;
using Evtero.Graphics;
using Evtero.Images;

namespace Evtero.Content
{
    public class TextureReader
    {
        public static Texture2D ReadTexture(Stream stream, IImageProvider provider, IPlatform platform,
            string name = "", ImageOption option = default(ImageOption), bool leaveOpen = true)
        {
            // A null stream or null provider gives null instead of throwing.
            if (stream == null || provider == null)
                return null;
            try
            {
                // Rewinding decodes a stream that was already read from its start; a non-seekable
                // stream is read from its current position.
                if (stream.CanSeek)
                    stream.Position = 0;
                var image = provider.Decode(stream, option);
                return image != null ? ReadTexture(image, platform, name) : null;
            }
            finally
            {
                // leaveOpen defaults to true, so the caller keeps ownership of the stream unless
                // it passes false.
                if (!leaveOpen)
                    stream.Dispose();
            }
        }

        public static Texture2D ReadTexture(Stream stream, IContentProvidersFactory providers, IPlatform platform,
            string name = "", ImageOption option = default(ImageOption), bool leaveOpen = true)
        {
            // A null factory becomes a null provider, which makes the overload above return null.
            return ReadTexture(stream, providers == null ? null : providers.GetImageProvider(), platform, name, option, leaveOpen);
        }

        public object ReadObject(ContentReader reader, object instance)
        {
            var context = reader as TypeReaderContext;
            // Support on a TypeReaderContext takes precedence over the reader's content manager,
            // for both the game and the provider.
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
                // Refilling is size-strict: a 64x32 image aimed at a 64x64 texture throws, and the
                // finally still disposes the image.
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

        public static Texture2D ReadTexture(Image image, IPlatform platform, string name = "", bool disposeImage = true)
        {
            if (image == null)
                return null;
            try
            {
                // The image's premultiplied-alpha flag is carried into the texture so blending
                // matches the decoded data.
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
