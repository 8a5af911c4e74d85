/*
 * Owns a GL ES 2.0 texture object for a 2D surface and recreates or releases it as the GL context
 * becomes ready or is lost. Init allocates storage without uploading pixels, SetDataInternal
 * writes pixel regions while restoring the caller's binding, and ApplyTexParam pushes sampler
 * settings only when the sampler object changes. A static counter and GC memory pressure track the
 * GPU bytes held, and Init adds to them while DeInit subtracts the same SurfaceSize.
 */
#region Using Statements
using System;

using OpenTK.Graphics.ES20;
using Evtero.Graphics;
using Evtero.Internal.OpenGL.States;
#endregion

namespace Evtero.Internal.OpenGL
{
	internal class OpenGL20Texture2D : RenderTarget2D
	{

		#region Private Fields

		private OpenGLSamplerState _samplerState;

		/// <summary>
		/// Shared by all instances: a running total of texture bytes, raised in Init and lowered in
		/// DeInit by matching amounts.
		/// </summary>
		private static uint _memoryUsage = 0;

		#endregion

		#region Private _lastUnitUsed

		/// <summary>
		/// The texture unit most recently passed to ApplyTexParam, which DeInit and SetDataInternal
		/// select before reading the current binding.
		/// </summary>
		private int _lastUnitUsed;

		#endregion

		#region Private TextureID property

		/// <summary>
		/// Zero means no GL texture exists, for example before a context exists or after
		/// ContextLost.
		/// </summary>
		internal int TextureId;

		#endregion

		#region Public Constructor

		public OpenGL20Texture2D(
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
            if (!IsDisposed && GraphicsDevice.Status == GraphicsDeviceStatus.Normal && TextureId == 0)
            {
                // These are reset because a recreated texture has default GL parameters, so the
                // next ApplyTexParam must not skip them as unchanged.
                _lastUnitUsed = 0;
                _samplerState = null;

                GL.GenTextures(1, out TextureId);
                All glFormat = GLHelper20.Format2GL(Format);
                All glType = GLHelper20.PixelType2GL(Format);

                GL.BindTexture(All.Texture2D, TextureId);
                uint tsize;
                switch (glFormat)
                {
                    // PVRTC 2bpp needs width*height/4 bytes, e.g. 256x256 gives 16384; the 4bpp
                    // case uses /2, giving 32768.
                    case All.CompressedRgbPvrtc2Bppv1Img:
                    case All.CompressedRgbaPvrtc2Bppv1Img:
                        GL.CompressedTexImage2D(All.Texture2D, 0, glFormat, _width, _height, 0, _width * _height / 4, IntPtr.Zero);
                        break;
                    case All.CompressedRgbPvrtc4Bppv1Img:
                    case All.CompressedRgbaPvrtc4Bppv1Img:
                        GL.CompressedTexImage2D(All.Texture2D, 0, glFormat, _width, _height, 0, _width * _height / 2, IntPtr.Zero);
                        break;
                    default:
                        // Passing IntPtr.Zero allocates storage only, leaving the contents
                        // undefined until SetData writes to it.
                        GL.TexImage2D(All.Texture2D, 0, (int)glFormat, _width, _height, 0, glFormat, glType, IntPtr.Zero);
                        break;
                }
                // The unit is left with no texture bound, so this allocation does not disturb
                // later binds.
                GL.BindTexture(All.Texture2D, 0);
                
                tsize = SurfaceSize(Format, (uint)_width, (uint)_height);
                _memoryUsage += tsize;
                GC.AddMemoryPressure(tsize);
            }
        }

        private void DeInit()
        {
            if (!IsDisposed && GraphicsDevice.Status == GraphicsDeviceStatus.Normal && TextureId > 0)
            {
                int bound = 0;

                // If the texture is still bound on its last unit, it is unbound before deletion,
                // so that unit does not keep a stale id.
                GL.ActiveTexture(All.Texture0 + _lastUnitUsed); GL.GetInteger(All.TextureBinding2D, out bound);
                if (bound == TextureId)
                    GL.BindTexture(All.Texture2D, 0);
                GL.DeleteTextures(1, ref TextureId);
                TextureId = 0;

                var tsize = SurfaceSize(Format, (uint)_width, (uint)_height);
                // The same SurfaceSize as in Init is subtracted, so the counter and memory
                // pressure stay balanced.
                _memoryUsage -= tsize;
                GC.RemoveMemoryPressure(tsize);
            }
        }

        public override void ContextReady()
        {
            Init();
        }

        public override void ContextLost()
        {
            DeInit();
        }

		#endregion

		#region Public TextureFilter/Address Mode Setters

		/// <summary>
		/// GL.TexParameter acts on whatever texture is bound to the active unit, so the caller must
		/// have bound this texture there first.
		/// </summary>
		public void ApplyTexParam(int lastUnitUsed, OpenGLSamplerState samplerState)
		{
			// Track the last unit this was bound to
			_lastUnitUsed = lastUnitUsed;

            // The parameters are sent only when a different sampler object arrives; passing the
            // same instance again costs nothing.
            if (!ReferenceEquals(_samplerState, samplerState))
            {
                _samplerState = samplerState;

                GL.TexParameter(All.Texture2D, All.TextureMinFilter, _samplerState.MinFilter);
                GL.TexParameter(All.Texture2D, All.TextureMagFilter, _samplerState.MagFilter);
                GL.TexParameter(All.Texture2D, All.TextureWrapS, _samplerState.AddressModeU);
                GL.TexParameter(All.Texture2D, All.TextureWrapT, _samplerState.AddressModeV);
            }
		}

		#endregion

		#region Dispose Method

		protected override void Dispose(bool disposing)
		{
			// The GL texture is released only on explicit disposal, not when disposing is false.
			if (disposing)
			{
                DeInit();
			}

			// Pass it on the the base implementation
			base.Dispose(disposing);
		}

		#endregion

		#region Protected SetData Method

		protected override void SetDataInternal(IntPtr ptr, int level, int xOffset, int yOffset, int width, int height)
		{
			// If we don't have a TextureId it may be because we don't
			// have a GL context yet. Just do nothing!
			if (TextureId > 0)
			{
				All glFormat = GLHelper20.Format2GL(Format);
				All glType = GLHelper20.PixelType2GL(Format);
				int curBinding = 0;

				// Set the appropriate texture unit, if possible
				GL.ActiveTexture(All.Texture0 + _lastUnitUsed);

				// Check and see if this texture is already bound.
				GL.GetInteger(All.TextureBinding2D, out curBinding);
				if (curBinding != TextureId)
				{
					GL.BindTexture(All.Texture2D, TextureId);
				}

				// Get ready to set the data...
				switch (glFormat) {
					case All.CompressedRgbPvrtc2Bppv1Img:
					case All.CompressedRgbaPvrtc2Bppv1Img:
						GL.CompressedTexSubImage2D (
							All.Texture2D,
							level,
							xOffset,
							yOffset,
							width,
							height,
							glFormat,
							(width * height / 4),
							ptr
						);
						break;
					case All.CompressedRgbPvrtc4Bppv1Img:
					case All.CompressedRgbaPvrtc4Bppv1Img:
						GL.CompressedTexSubImage2D (
							All.Texture2D,
							level,
							xOffset,
							yOffset,
							width,
							height,
							glFormat,
							(width * height / 2),
							ptr
						);
						break;
					default:
						GL.TexSubImage2D(
							All.Texture2D,
							level,
							xOffset,
							yOffset,
							width,
							height,
							glFormat,
							glType,
							ptr
						);
						break;
				}

				// Make sure the texture was unbound
				if (curBinding != TextureId)
					GL.BindTexture(All.Texture2D, curBinding);
			}
		}

		#endregion
	}
}
