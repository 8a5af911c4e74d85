/*
 * Constants for game 262: two popup scene paths and one icon index.
 */
namespace BRITEVEX.Machines.Slots.Games.Game262
{
	internal static class BarBoomConstants
	{
		public const string DetonatorPopupScene = "fs_popup/fspopup.object";
		public const string FireworksPopupScene= "fireworks/fireworks.object";
		
		public const int DetonatorIcon = 12;
	}
}
