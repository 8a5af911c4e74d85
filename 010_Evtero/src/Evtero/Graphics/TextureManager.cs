/*
 * Makes solid-colour textures on demand and caches them by description. Each distinct
 * TextureDescription costs one texture creation and upload, and later requests get the same
 * instance back. Textures stay in the dictionary for the manager's lifetime.
 */
using System.Collections.Generic;

namespace Evtero.Graphics
{
    public class TextureManager
    {
        private readonly IGraphicsDevice _device;
        private readonly Dictionary<TextureDescription, Texture2D> _textures = new Dictionary<TextureDescription, Texture2D>();

        public TextureManager(IGraphicsDevice device)
        {
            _device = device;
        }

        public Texture2D GetResource(TextureDescription description)
        {
            Texture2D texture;
            // The lookup uses TextureDescription's equality, so equal descriptions share one
            // texture.
            if (!_textures.TryGetValue(description, out texture))
            {
                int width = description.Size.Width, height = description.Size.Height;
                texture = _device.CreateTexture<Texture2D>(SurfaceFormat.Rgba8888, width, height, description.PremultipliedAlpha);
                // Every pixel gets the same packed colour value; a zero width or height gives an
                // empty array.
                var pixels = new uint[width * height];
                for (int i = 0; i < pixels.Length; i++)
                    pixels[i] = description.Color.ARGB;
                texture.SetData(pixels);
                _textures.Add(description, texture);
            }
            return texture;
        }
    }
}
