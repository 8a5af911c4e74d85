/*
 * Game 340 constants: scatter and huntress icon indexes, each paired with a second index, plus a
 * stack height of three and two huntress animation names.
 */
namespace BRITEVEX.Machines.Slots.Games.Game340
{
	internal static class MoonHuntressConstants
	{
		#region Constants
		public const int ScatterIconIndex = 1;
		public const int FsScatterIconIndex = 16;

		public const int HuntressIconIndex = 3;
		public const int LongHuntressIconIndex = 20;

		public const int HuntressStackHeight = 3;

	    public const string NormalHuntressAnimationName = "default";
	    public const string ExpandHuntressAnimationName = "expand";
		#endregion
	}
}
