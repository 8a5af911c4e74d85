/*
 * Holds the reel, icon and gift values shared by the wizard game's classes.
 */
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
	internal static class WizardOfLuckConstants
	{
		/// <summary>
		/// Range(18, 9) gives ids 18 through 26.
		/// </summary>
		public static readonly int[] IconsToBecomeWild = Enumerable.Range(18, 9).ToArray();
		public static readonly int[] LowIcons = Enumerable.Range(8, 4).ToArray();
		
		public const int WizardReel = 2;
		public const int ExpandingWizardIndex = 14;
		public const int AppearingWildIndex = 27;
		public const int RandomWildIndex = 13;
		public const int ProgressIconIndex = 12;
		/// <summary>
		/// Implicit numbering gives Bonus 0, FreeSpins 1, then CoinPrize 15, SurpriseWilds 16,
		/// OwlAdvance 17.
		/// </summary>
		public enum WizardGiftType
		{
			Bonus,
			FreeSpins,
			CoinPrize = 15,
			SurpriseWilds,
			OwlAdvance,
		}
	}
}
