/*
 * Looks up the user's drinks-on-us bonus through a bonus service and keeps it so it can be
 * collected later. FetchBonusInfo refreshes the service, takes the first bonus of the type chosen
 * by the design flag and caches it in a field. Collect reads that cached bonus, so it must follow
 * a fetch that found one.
 */
using System;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Shared.DrinksOnUs.Views;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Tasks;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using XLog;

namespace BRITEVEX.Shared.DrinksOnUs.Facade
{
    public class DrinksOnUsBonusApiFacade : IDrinkOnUsService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("DrinksOnUsBonusApiFacade");
        private readonly IUserBonusService _userBonusService;
        /// <summary>
        /// Bonus found by the latest fetch. It is null before any fetch, while a fetch runs, and
        /// after a fetch that found nothing.
        /// </summary>
        private UserBonus _userBonus;

        public DrinksOnUsBonusApiFacade(IUserBonusService userBonusService)
        {
            _userBonusService = userBonusService;
        }

        public async Task<UserBonus> FetchBonusInfo(bool newDesignEnabled)
        {
            // Clearing first means a failed or still-running fetch leaves Collect with no earlier
            // bonus to use.
            _userBonus = null;

            // Awaited so that the lookup below runs only after the refresh has completed.
            await _userBonusService.Refresh();

            var bonuses = _userBonusService.GetBonuses(GetBonusType(newDesignEnabled)).ToList();
            if (!bonuses.Any())
            {
                Log.Error("Can't find drink on us bonus");
                return null;
            }

            _userBonus = bonuses.First();
            return _userBonus;
        }

        public Task<CollectUserBonusResponse> Collect()
        {
            // With no cached bonus this returns a null task rather than a faulted one, so callers
            // must check for null before awaiting.
            return _userBonus != null 
                ? _userBonusService.Collect(_userBonus.BonusId, _userBonus.BonusType, true) 
                : null;
        }

        private BonusTypeId GetBonusType(bool newDesignEnabled)
        {
            // A true flag selects the extra bonus type and a false flag selects the plain one.
            return newDesignEnabled ? BonusTypeId.DrinksOnUsExtra : BonusTypeId.DrinksOnUs;
        }
    }
}
