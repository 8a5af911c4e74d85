/*
 * Game view contract: current display mode, its change event and supported orientation.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Platform
{
	public interface IGameView
	{
		event Action<DisplayMode> DisplayModeChange;

		DisplayMode CurrentDisplayMode { get; }

		ScreenOrientation SupportedOrientation { get; set; }
	}
}
