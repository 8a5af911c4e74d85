/*
 * Read-only snapshot of a game model, its maximum and current total bet, and flags for free spins,
 * respin, scatter and bonus, all fixed at construction.
 */
using BRITEVEX.RemoteResourcesExtensions.Contracts;

namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotEligibilityScreenModel
	{
		public readonly IGameResourceModel GameModel;
		public readonly double MaxTotalBet;
		public readonly double TotalBet;
		public readonly bool IsFreeSpins;

		/// <summary>
		/// Set from the isRespin constructor argument.
		/// </summary>
		public readonly bool IsRrespin;
		public readonly bool IsScatter;
		public readonly bool IsBonus;

		public JackpotEligibilityScreenModel(
			IGameResourceModel gameModel,
			double maxTotalBet,
			double totalBet,
			bool isFreeSpins,
			bool isRespin,
			bool isScatter,
			bool isBonus)
		{
			GameModel = gameModel;
			MaxTotalBet = maxTotalBet;
			TotalBet = totalBet;
			IsFreeSpins = isFreeSpins;
			IsRrespin = isRespin;
			IsScatter = isScatter;
			IsBonus = isBonus;
		}
	}
}
