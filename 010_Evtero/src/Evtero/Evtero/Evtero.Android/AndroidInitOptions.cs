/*
 * Android startup options: eight sound sources and no window title by default.
 */
using Evtero.Graphics;

namespace Evtero.Android
{
	public class AndroidInitOptions : PlatformInitOptions
	{
		public bool WindowTitle;

		public AndroidInitOptions()
			:base()
		{
			SoundSources = 8;
			WindowTitle = false;
		}
	}
}
