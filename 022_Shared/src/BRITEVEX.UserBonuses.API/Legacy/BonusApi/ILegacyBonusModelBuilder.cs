/*
 * Maps legacy bonus DTOs to user bonus models: an array of bonuses becomes a list, and a legacy
 * collect response becomes its model form.
 */
using System.Collections.Generic;
using BRITEVEX.UserBonuses.API.Legacy.Dto;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.UserBonuses.API.Legacy
{
	public interface ILegacyBonusModelBuilder
	{
		List<UserBonus> BuildUserBonusModel(LegacyBonus[] legacyBonuses);

		CollectUserBonusResponse BuildCollectUserBonusResponseModel(CollectLegacyBonusResponse legacyBonusResponse);
	}
}
