using System;

namespace Evtero.Graphics
{
    public abstract class GraphicsResource : DisposableResource
    {
        protected GraphicsResource(IGraphicsDevice device)
        {
            GraphicsDevice = device;
        }

        public IGraphicsDevice GraphicsDevice { get; private set; }

        /// <summary>
        /// Number of owners sharing this resource.
        /// </summary>
        public int ReferenceCount { get; private set; }

        public void AddReference()
        {
            ReferenceCount++;
        }

        /// <summary>
        /// An owner lets go of the resource; the last one disposes it.
        /// </summary>
        public void Release()
        {
            if (ReferenceCount > 0 && --ReferenceCount == 0)
                Dispose();
        }
    }
}
