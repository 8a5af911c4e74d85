/*
 * Sampler state cache with a linear, clamped preset.
 */
namespace Evtero.Graphics
{
    public class SamplerStatesManager : StatesManager<SamplerState, SamplerDescription>
    {
        public SamplerStatesManager(IGraphicsDevice device) : base(device)
        {
        }

        public SamplerState LinearClamp
        {
            get
            {
                // The description is rebuilt on every read, but after the first read the cache
                // returns the same state object.
                return GetResource(new SamplerDescription
                {
                    MinFilter = TextureFilter.Linear,
                    MagFilter = TextureFilter.Linear,
                    AddressModeU = TextureAddressMode.Clamp,
                    AddressModeV = TextureAddressMode.Clamp
                });
            }
        }
    }
}
