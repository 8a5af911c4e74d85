/*
 * Declares two bonus contracts side by side: one reads and collects the special bonus, the other
 * spins and collects the star dice bonus.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models.DiceBonus;
using BRITEVEX.Bonuses.API.Models.SpecialBonus;

namespace BRITEVEX.Bonuses.API.Contracts
{
	public interface ISpecialBonusApi
	{
		Task<SpecialBonusInfo> GetSpecialBonus();

		Task<CollectSpecialBonusResponse> CollectSpecialBonus();
	}

	public interface IStarDiceBonusApi
	{
		Task<SpinStarDiceBonusResponse> SpinDiceBonus();

		Task<CollectStarDiceBonusResponse> CollectDiceBonus();
	}
}
