/*
 * Game-specific panel constants that add nothing to the base progress panel constants.
 */
using BRITEVEX.Machines.Slots.Components.ProgressPanel;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
	internal class RichesOfAsgardPanelConstants : ProgressPanelConstants
	{
		public RichesOfAsgardPanelConstants(int iconIndex, int iconSize) : base(iconIndex, iconSize)
		{
		}
	}
}
