/*
 * Device-bound resource with a manual reference count. Release disposes the resource when the
 * count drops from one to zero, and does nothing while the count is already zero.
 */
namespace Evtero.Graphics
{
    public abstract class GraphicsResource : DisposableResource
    {
        protected GraphicsResource(IGraphicsDevice device)
        {
            GraphicsDevice = device;
        }

        public IGraphicsDevice GraphicsDevice { get; private set; }

        public int ReferenceCount { get; private set; }

        public void AddReference()
        {
            ReferenceCount++;
        }

        public void Release()
        {
            if (ReferenceCount > 0 && --ReferenceCount == 0)
                Dispose();
        }
    }
}
