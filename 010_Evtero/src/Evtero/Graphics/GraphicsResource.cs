using System;

namespace Evtero.Graphics
{
	public abstract class GraphicsResource : IDisposable
	{
		protected GraphicsResource(IGraphicsDevice device)
		{
			GraphicsDevice = device;
		}

		public IGraphicsDevice GraphicsDevice { get; private set; }

		public bool IsDisposed { get; private set; }

		public void Dispose()
		{
			if (IsDisposed)
				return;

			Dispose(true);
			IsDisposed = true;
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
