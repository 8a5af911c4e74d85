/*
 * Texture sampling settings read from JSON: min and mag filters and the U and V address modes.
 */
using Evtero.JSON;
using Evtero.Graphics;

namespace Evtero.SceneV2.Resource
{
    public class TextureParameterResource
    {
        [JSONValue(Name = "minFilter")]
        public TextureFilter MinFilter;

        [JSONValue(Name = "magFilter")]
        public TextureFilter MagFilter;

        [JSONValue(Name = "modeU")]
        public TextureAddressMode AddressModeU;

        [JSONValue(Name = "modeV")]
        public TextureAddressMode AddressModeV;

        /// <summary>
        /// Fields the JSON does not set stay at linear filtering and clamp addressing on both axes.
        /// </summary>
        public TextureParameterResource()
        {
            MinFilter = TextureFilter.Linear;
            MagFilter = TextureFilter.Linear;
            AddressModeU = TextureAddressMode.Clamp;
            AddressModeV = TextureAddressMode.Clamp;
        }
    }
}
