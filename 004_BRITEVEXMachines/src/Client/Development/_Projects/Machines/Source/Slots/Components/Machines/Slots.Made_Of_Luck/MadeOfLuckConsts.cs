/*
 * Game 270 constants: a reel count of five and the bonus, scatter and wild icon indexes.
 */
namespace BRITEVEX.Machines.Slots.Games.Game270
{
	internal static class MadeOfLuckConsts
	{
		#region Constants

		public const int ReelsCount = 5;
		
		public const int BonusIconIndex = 0;
		public const int ScatterIconIndex = 1;
		public const int WildIconIndex = 2;
		#endregion
	}
}
