/*
 * Base sampler state that keeps, read-only, the description it was created with.
 */
namespace Evtero.Graphics
{
    public abstract class SamplerState : GraphicsResource
    {
        private readonly SamplerDescription _description;

        protected SamplerState(IGraphicsDevice device, SamplerDescription description) : base(device)
        {
            _description = description;
        }

        public SamplerDescription Description
        {
            get { return _description; }
        }
    }
}
