/*
 * Legacy bonus calls: fetch the user's bonuses, or collect one by id with an optional bonus type.
 */
using System.Threading.Tasks;
using BRITEVEX.UserBonuses.API.Legacy.Dto;

namespace BRITEVEX.UserBonuses.API.Legacy
{
	public interface ILegacyUserBonusApi
	{
		Task<CollectLegacyBonusResponse> CollectBonus(string bonusId, string bonusType = null);

		Task<LegacyBonus[]> GetUserBonuses();
	}
}
