using System.Collections.Generic;
using BRITEVEX.UserBonuses.API.Legacy.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses.API.Legacy
{
	// Reads the legacy bonus service's answers as the user bonus models (the list of bonuses, a collect's result).
	public interface ILegacyBonusModelBuilder
	{
		List<UserBonus> BuildUserBonusModel(LegacyBonus[] legacyBonuses);

		CollectUserBonusResponse BuildCollectUserBonusResponseModel(CollectLegacyBonusResponse legacyBonusResponse);
	}
}
