/*
 * Base rasterizer state that keeps, read-only, the description it was created with.
 */
namespace Evtero.Graphics
{
    public abstract class RasterizerState : GraphicsResource
    {
        private readonly RasterizerDescription _description;

        protected RasterizerState(IGraphicsDevice device, RasterizerDescription description) : base(device)
        {
            _description = description;
        }

        public RasterizerDescription Description
        {
            get { return _description; }
        }
    }
}
