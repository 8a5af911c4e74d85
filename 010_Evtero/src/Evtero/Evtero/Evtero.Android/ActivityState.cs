/*
 * Flags for an activity being active, focused, both or neither.
 */
using System;

namespace Evtero.Android
{
	[Flags]
	public enum ActivityState
	{
		None = 0,
		Active = 1,
		Focused = 2,
		ActiveFocused = Active | Focused
	}
}
