/*
 * Abstract base for blend state resources that stores, and exposes read-only, the description
 * given at construction.
 */
namespace Evtero.Graphics
{
  public abstract class BlendState : GraphicsResource
  {
    private readonly BlendDescription _description;

    protected BlendState(IGraphicsDevice device, BlendDescription description) : base(device)
    {
      _description = description;
    }

    public BlendDescription Description
    {
      get { return _description; }
    }
  }
}
