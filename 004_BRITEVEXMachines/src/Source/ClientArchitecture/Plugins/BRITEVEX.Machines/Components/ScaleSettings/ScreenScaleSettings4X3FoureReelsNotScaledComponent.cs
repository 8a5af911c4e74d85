/*
 * The base constructor fills the tables first, so this write replaces its 0.9 with 1.0 and
 * four-reel layouts keep full scale on 4:3 screens.
 */
using SYDENOR.Common.Screen;

namespace BRITEVEX.Machines.Slots.Components.ScaleSettings
{
	public sealed class ScreenScaleSettings4X3FoureReelsNotScaledComponent : ScreenScaleSettingsComponent
	{
		public ScreenScaleSettings4X3FoureReelsNotScaledComponent(ScreenSettings screenSettings) : base(screenSettings)
		{
			SettingsRatio4X3[ScaleType.FourReels] = 1.0f;
		}
	}
}
