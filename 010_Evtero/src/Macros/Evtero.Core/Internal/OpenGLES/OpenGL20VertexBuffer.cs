/*
 * Wraps a GL array buffer that holds vertices laid out by a VertexDescription. The constructor
 * allocates the whole buffer with no data, SetDataInternal copies ranges into it, and Dispose
 * deletes it; every step binds the buffer and then unbinds it.
 */
#region Using Statements
using System;
using OpenTK.Graphics.ES20;
using Evtero.Graphics;
#endregion

namespace Evtero.Internal.OpenGL
{
	internal class OpenGL20VertexBuffer : VertexBuffer
	{

		#region Internal OpenGL Buffer Variables

		internal int VertexBufferId;

		#endregion

		#region Public Constructors

		public OpenGL20VertexBuffer(
            IGraphicsDevice device,
            VertexDescription description,
            int vertexCount,
            BufferUsage usage
		) : base(
            device,
            description,
            vertexCount
        ){
			GL.GenBuffers(
				1,
				out VertexBufferId
			);

			GL.BindBuffer(
				All.ArrayBuffer,
				VertexBufferId
			);
			// The size is in bytes, stride times count: e.g. a stride of 32 and 100 vertices gives
			// 3200 bytes, with contents undefined until SetData.
			GL.BufferData(
				All.ArrayBuffer,
				(IntPtr) (
					Description.Stride * vertexCount
				),
				IntPtr.Zero,
				GLHelper20.BufferUsage2GL(usage)
			);

			// Unbind the buffer
			GL.BindBuffer(
				All.ArrayBuffer,
				0
			);
		}

		#endregion

		#region Protected SetData Method

		/// <summary>
		/// offset and vertexCount count vertices and are turned into bytes here: offset 10 with
		/// stride 32 starts writing at byte 320.
		/// </summary>
		protected override void SetDataInternal(IntPtr data, int offset, int vertexCount)
		{
			// Bind the buffer object
			GL.BindBuffer(
				All.ArrayBuffer,
				VertexBufferId
			);

			// Copy the data into the buffer
			GL.BufferSubData(
				All.ArrayBuffer,
				(IntPtr) (Description.Stride * offset),
				(IntPtr) (Description.Stride * vertexCount),
				data
			);

			// Unbind the buffer
			GL.BindBuffer(
				All.ArrayBuffer,
				0
			);
		}

        #endregion

        #region Dispose Method

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed guard stops a second call from deleting the buffer again, and zeroing
            // the id marks that none is held.
            if (!IsDisposed)
            {
                // Delete the buffer object
                GL.DeleteBuffers(
                    1,
                    ref VertexBufferId
                );
                VertexBufferId = 0;
            }
            base.Dispose(disposing);
        }

        #endregion
	}
}
