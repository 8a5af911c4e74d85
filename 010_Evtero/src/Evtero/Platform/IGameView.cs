using System;
using Evtero.Graphics;

namespace Evtero.Platform
{
	/// <summary>
	/// The device's view the game is shown in: its current display mode, and word when that mode changes
	/// (the graphics adapter is the view: see IGraphicsAdapter).
	/// </summary>
	public interface IGameView
	{
		event Action<DisplayMode> DisplayModeChange;

		DisplayMode CurrentDisplayMode { get; }

		/// <summary>The orientations the device may turn the view to.</summary>
		ScreenOrientation SupportedOrientation { get; set; }
	}
}
