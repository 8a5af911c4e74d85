using System;

namespace Evtero.Android
{
	/// <summary>
	/// Where the activity stands: resumed (Active) and holding the window's focus (Focused); the game runs only when both.
	/// </summary>
	[Flags]
	public enum ActivityState
	{
		None = 0,
		Active = 1,
		Focused = 2,
		ActiveFocused = Active | Focused
	}
}
