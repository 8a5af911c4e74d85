using System;
using Evtero.Graphics;

namespace Evtero
{
	/// <summary>
	/// What the device gives the game: its window, graphics and threads.
	/// </summary>
	public interface IPlatform : IDisposable
	{
		IWindow Window { get; }

		IGraphicsDevice GraphicsDevice { get; }

		IGraphicsAdapter DefaultGraphicsAdapter { get; }

		IThreadEnvironment GameThreadEnvironment { get; }

		bool IsDisposed { get; }
	}
}
