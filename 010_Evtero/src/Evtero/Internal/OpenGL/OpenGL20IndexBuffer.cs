/*
 * Wraps a GL element array buffer. The constructor allocates ElementSize times indexCount bytes
 * with no data, and SetDataInternal later fills part of it; both unbind afterwards so no element
 * buffer stays bound.
 */
using System;
using Evtero.Graphics;
using OpenTK.Graphics.ES20;

namespace Evtero.Internal.OpenGL
{
	internal class OpenGL20IndexBuffer : IndexBuffer
	{
		internal int IndexBufferId;

		public OpenGL20IndexBuffer(IGraphicsDevice device, IndexSize indexSize, int indexCount, BufferUsage usage)
			: base(device, indexSize, indexCount)
		{
			GL.GenBuffers(1, out IndexBufferId);
			GL.BindBuffer(All.ElementArrayBuffer, IndexBufferId);
			GL.BufferData(All.ElementArrayBuffer, (IntPtr)(ElementSize * indexCount), IntPtr.Zero, GLHelper20.BufferUsage2GL(usage));
			GL.BindBuffer(All.ElementArrayBuffer, 0);
		}

		/// <summary>
		/// Byte indices take 1 byte and any other size takes 2, so 300 16-bit indices need 600
		/// bytes.
		/// </summary>
		internal int ElementSize
		{
			get { return IndexSize == IndexSize.UnsignedByte ? 1 : 2; }
		}

		internal All ElementType
		{
			get { return IndexSize == IndexSize.UnsignedByte ? All.UnsignedByte : All.UnsignedShort; }
		}

		protected override void SetDataInternal(IntPtr data, int offset, int indexCount)
		{
			GL.BindBuffer(All.ElementArrayBuffer, IndexBufferId);
			// Offset and count arrive as index counts and are scaled to bytes here.
			GL.BufferSubData(All.ElementArrayBuffer, (IntPtr)(ElementSize * offset), (IntPtr)(ElementSize * indexCount), data);
			GL.BindBuffer(All.ElementArrayBuffer, 0);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && IndexBufferId != 0)
				GL.DeleteBuffers(1, ref IndexBufferId);
			base.Dispose(disposing);
		}
	}
}
