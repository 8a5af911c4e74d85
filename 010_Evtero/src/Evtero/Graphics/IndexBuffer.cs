/*
 * Index buffer base that holds the index size and count. SetData pins a managed ushort array and
 * hands its address to the subclass upload.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Graphics
{
    public abstract class IndexBuffer : GraphicsResource
    {
        protected IndexBuffer(IGraphicsDevice device, IndexSize indexSize, int indexCount) : base(device)
        {
            IndexSize = indexSize;
            IndexCount = indexCount;
        }

        public IndexSize IndexSize { get; private set; }

        public int IndexCount { get; private set; }

        public void SetData(ushort[] indices)
        {
            // Pinning keeps the array from moving while its native address is in use, and the
            // finally frees the handle even when the upload throws.
            GCHandle handle = GCHandle.Alloc(indices, GCHandleType.Pinned);
            try
            {
                SetDataInternal(handle.AddrOfPinnedObject(), 0, indices.Length);
            }
            finally
            {
                handle.Free();
            }
        }

        protected abstract void SetDataInternal(IntPtr data, int offset, int indexCount);
    }
}
