using System.Threading.Tasks;
using BRITEVEX.UserBonuses.API.Legacy.Dto;

namespace BRITEVEX.UserBonuses.API.Legacy
{
	// The legacy bonus service: the player's bonuses, and collecting one of them.
	public interface ILegacyUserBonusApi
	{
		Task<CollectLegacyBonusResponse> CollectBonus(string bonusId, string bonusType = null);

		Task<LegacyBonus[]> GetUserBonuses();
	}
}
