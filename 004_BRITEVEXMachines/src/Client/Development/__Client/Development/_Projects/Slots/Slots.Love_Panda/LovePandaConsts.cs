/*
 * Game 265 constants: a scatter bonus number, a scatter icon index and a reel number.
 */
namespace BRITEVEX.Machines.Slots.Games.Game265
{
	internal static class LovePandaConsts
	{
		#region Constants
		public const int ScatterBonusNumber = 1;
		public const int ScatterIconIndex = 1;
		public const int SpecialAnimatedScatterReel = 2;
		#endregion
	}
}
