/*
 * Declares the user bonus service: events for changes and for a ready bonus, an asynchronous
 * Refresh, queries by bonus type or id, single and batch collection, removal of one bonus, and an
 * availability check per type.
 */
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.UserBonuses.API
{
    public interface IUserBonusService
    {
		event Action OnBonusesChanged;
        event Action<UserBonus> BonusReady;

		Task Refresh();

		//bonus types without expired - for backward compatibility
		IEnumerable<UserBonus> GetBonuses(params BonusTypeId[] types);

		/// <summary>
		/// Unlike GetBonuses, this takes the types as a plain array and includes expired bonuses
		/// only when includeExpired is true.
		/// </summary>
		IEnumerable<UserBonus> GetBonusesByTypes(BonusTypeId[] types, bool includeExpired = false);

		//unfiltered info by bonus type
		IEnumerable<UserBonus> GetBonusesInfo(BonusTypeId bonusType);

		//unfiltered info by bonus id
		UserBonus GetBonusInfo(BonusTypeId bonusType, string bonusId);

		Task<CollectUserBonusResponse> Collect(string bonusId, BonusTypeId bonusType = BonusTypeId.Unknown, bool bonusNewFrontend = false);

		Task<CollectUserBonusResponse[]> BatchCollect(string[] bonusIds);

		/// <summary>
		/// Removal is synchronous and needs both the bonus type and the bonus id.
		/// </summary>
		void RemoveBonus(BonusTypeId bonusType, string bonusId);
		bool IsBonusAvailable(BonusTypeId bonusType);
    }
}
