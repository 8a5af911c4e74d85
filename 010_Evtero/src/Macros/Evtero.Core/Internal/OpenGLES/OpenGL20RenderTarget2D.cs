/*
 * Backs a 2D render target with a GL framebuffer object layered on the texture created by the base
 * class, and ties both to the GL context's lifetime. Init creates the framebuffer and fills the
 * surface with zeros through SetData, while DeInit deletes it, and the context and dispose hooks
 * call them before handing on to the base class.
 */
#region Using Statements
using System;

using OpenTK.Graphics.ES20;
using Evtero.Graphics;
using Evtero.Internal.OpenGL.States;
#endregion

namespace Evtero.Internal.OpenGL
{
	internal class OpenGL20RenderTarget2D : OpenGL20Texture2D
	{
		#region Private RenderBuffer Variables

        /// <summary>
        /// Zero means no framebuffer exists, which Init and DeInit test so that neither creates nor
        /// deletes twice.
        /// </summary>
        internal int FrameBufferId;

		#endregion

		#region Public Constructor

		public OpenGL20RenderTarget2D(
			IGraphicsDevice device,
			SurfaceFormat format,
			int width,
			int height,
            bool premultipliedAlpha
			) : base(
				device,
				format,
				width,
				height,
                premultipliedAlpha)
		{
            Init();
		}

        private void Init()
        {
            if (!IsDisposed && GraphicsDevice.Status == GraphicsDeviceStatus.Normal && FrameBufferId == 0)
            {
                FrameBufferId = GLHelper20.GenFramebuffer();
                // Initialize renderbuffer memory space
                Byte[] empty = new Byte[SurfaceSize(Format, (uint)_width, (uint)_height)];
                SetData(empty);
            }
        }

        private void DeInit()
        {
            if (!IsDisposed && GraphicsDevice.Status == GraphicsDeviceStatus.Normal && FrameBufferId > 0)
            {
                GL.DeleteFramebuffers(1, ref FrameBufferId);
                FrameBufferId = 0;
            }
        }

        public override void ContextReady()
        {
            // The framebuffer is created here, before the base class recreates its texture.
            Init();
            base.ContextReady();
        }

        public override void ContextLost()
        {
            // The framebuffer is deleted first, then the base class deletes the texture.
            DeInit();
            base.ContextLost();
        }

		#endregion

		#region Dispose Method

		protected override void Dispose(bool disposing)
		{
			if (!IsDisposed)
			{
                // DeInit is called while IsDisposed is still false, because its own guard skips
                // all work once the object is disposed.
                DeInit();
			}

			// Pass it on the the base implementation
			base.Dispose(disposing);
		}

		#endregion
	}
}
