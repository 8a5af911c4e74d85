using Evtero.Graphics;

namespace Evtero
{
	/// <summary>
	/// What the game asks of the platform at start: the display mode, the number of sound sources and the frame rate divider (60 / divider frames a second).
	/// </summary>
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
