/*
 * Abstract vertex buffer that records its layout and vertex count. It uploads managed vertex
 * arrays to a subclass's SetDataInternal through a pinned pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Graphics
{
    public abstract class VertexBuffer : GraphicsResource
    {
        protected VertexBuffer(IGraphicsDevice device, VertexDescription description, int vertexCount) : base(device)
        {
            Description = description;
            VertexCount = vertexCount;
        }

        public VertexDescription Description { get; private set; }

        public int VertexCount { get; private set; }

        public void SetData<T>(T[] vertices) where T : struct
        {
            // Pinning keeps the array from moving while native code reads it. The handle is freed
            // in finally even if the upload throws, and the whole array is sent from offset 0.
            GCHandle handle = GCHandle.Alloc(vertices, GCHandleType.Pinned);
            try
            {
                SetDataInternal(handle.AddrOfPinnedObject(), 0, vertices.Length);
            }
            finally
            {
                handle.Free();
            }
        }

        protected abstract void SetDataInternal(IntPtr data, int offset, int vertexCount);
    }
}
