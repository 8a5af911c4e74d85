/*
 * Start-up settings for a platform, defaulting to 8 sound sources and a refresh rate divider of 1.
 */
using Evtero.Graphics;

namespace Evtero
{
	public class PlatformInitOptions
	{
		public PlatformInitOptions()
		{
			SoundSources = 8;
			RefreshRateDivider = 1;
		}

		public DisplayMode DisplayMode;

		public int SoundSources;

		public uint RefreshRateDivider;
	}
}
