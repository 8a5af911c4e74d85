using BRITEVEX.Machines.Slots.Components.ProgressPanel;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
	// Riches of Asgard's progress panel: the progress icon (the panel component passes its index and height) and
	// the panel's scene names. Its scene uses the default names; no file of the first commit names others for it.
	internal class RichesOfAsgardPanelConstants : ProgressPanelConstants
	{
		public RichesOfAsgardPanelConstants(int iconIndex, int iconSize) : base(iconIndex, iconSize)
		{
		}
	}
}
