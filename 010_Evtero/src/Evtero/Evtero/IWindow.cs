/*
 * Window abstraction that raises separate update and render frame events and can be run, paused
 * and resumed.
 */
using System;

namespace Evtero
{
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
