/*
 * Value key for sampler states: min and mag filters plus the U and V address modes.
 */
namespace Evtero.Graphics
{
    public struct SamplerDescription : IGraphicsResourceDescription
    {
        public TextureFilter MinFilter;
        public TextureFilter MagFilter;
        public TextureAddressMode AddressModeU;
        public TextureAddressMode AddressModeV;
    }
}
