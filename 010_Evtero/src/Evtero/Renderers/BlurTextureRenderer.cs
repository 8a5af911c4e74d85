/*
 * Blurs an input texture through a BlurRenderer on demand. Render runs only when Dirty is set or
 * in Dynamic mode. It rebuilds the blur target when the size changes and applies radius times
 * multiplier on each axis. On success it clears Dirty and raises TextureReady with the output.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Renderers
{
	public class BlurTextureRenderer : IDisposable
	{
		private readonly BlurRenderer _blur;

		private Size _preparedSize;

		public BlurTextureRenderer(RenderSupport renderSupport, IGraphicsDevice device)
		{
			_blur = new BlurRenderer(renderSupport, device);
		}

		public event Action<Texture2D> TextureReady;

		public Texture2D Texture { get; set; }

		public bool Dirty { get; set; }

		public Size Size { get; set; }

		public float HorizontalRadius { get; set; }

		public float VerticalRadius { get; set; }

		public float HorizontalMultiplier { get; set; } = 1f;

		public float VerticalMultiplier { get; set; } = 1f;

		public RenderTargetRendererMode Mode { get; set; }

		public Texture2D OutputTexture
		{
			get { return _blur.IsInitialized ? _blur.OutputTexture : null; }
		}

		public bool Render()
		{
			if (!Dirty && Mode != RenderTargetRendererMode.Dynamic)
				return false;
			var texture = Texture;
			// A zero Size means the texture's own size, e.g. a 256×128 input is blurred at
			// 256×128.
			var size = Size.IsZero && texture != null ? new Size(texture.Width, texture.Height) : Size;
			if (texture == null || texture.IsDisposed || size.Width <= 0 || size.Height <= 0)
				return false;

			if (!_blur.IsInitialized || _preparedSize.Width != size.Width || _preparedSize.Height != size.Height)
			{
				_blur.BlurTargetSize = size;
				_blur.Initialize();
				_preparedSize = size;
			}
			_blur.InputTexture = texture;
			_blur.BlurWidth = HorizontalRadius * HorizontalMultiplier;
			_blur.BlurHeight = VerticalRadius * VerticalMultiplier;
			// On failure Dirty stays set, so the next call tries again.
			if (!_blur.Render())
				return false;

			Dirty = false;
			if (TextureReady != null)
				TextureReady(_blur.OutputTexture);
			return true;
		}

		public void Dispose()
		{
			_blur.Deinitialize();
			// Resetting the prepared size forces Initialize on the next Render.
			_preparedSize = Size.Empty;
			Texture = null;
		}
	}
}
