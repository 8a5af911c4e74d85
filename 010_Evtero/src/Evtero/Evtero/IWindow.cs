using System;

namespace Evtero
{
	/// <summary>
	/// The platform's window: raises UpdateFrame and RenderFrame once a frame while it runs.
	/// </summary>
	public interface IWindow : IDisposable
	{
		event Action UpdateFrame;

		event Action RenderFrame;

		uint RefreshRateDivider { get; }

		bool KeepScreenOn { set; }

		bool Fullscreen { set; }

		void Run();

		void Pause();

		void Resume();
	}
}
