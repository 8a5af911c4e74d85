/*
 * Abstract base for stencil state resources that stores, and exposes read-only, the description
 * given at construction.
 */
namespace Evtero.Graphics
{
  public abstract class StencilState : GraphicsResource
  {
    private readonly StencilDescription _description;

    protected StencilState(IGraphicsDevice device, StencilDescription description) : base(device)
    {
      _description = description;
    }

    public StencilDescription Description
    {
      get { return _description; }
    }
  }
}
