/*
 * Backs the play-on-low-bet feature with a session flag and a coin grant. RequestCoins refreshes
 * the user's bonuses, takes the first out-of-tokens coins bonus and collects it on the server. It
 * removes the collected bonus from the local list and returns the bonus value, or 0 when there was
 * nothing to collect or collection failed.
 */
using System.Linq;
using SYDENOR.Common.Utils;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using Core.Utils;

namespace BRITEVEX.Machines.PlayOnLowBet.Service
{
    public class PlayOnLowBetService : IPlayOnLowBetService
    {
        private readonly IUserBonusService _userBonusService;
        private readonly IExecutionStrategies _executionStrategies;

        /// <summary>
        /// Set once and never cleared in this class, so it stays true for the life of the instance.
        /// </summary>
        private bool _isRunOutOfMoneyFlowRun;

        public PlayOnLowBetService(IUserBonusService userBonusService, IExecutionStrategies executionStrategies)
        {
            _userBonusService = userBonusService;
            _executionStrategies = executionStrategies;
        }

        public bool IsRunOutMoneyShownThisSession { get { return _isRunOutOfMoneyFlowRun; } }

        public void RunOutOfMoneyShown()
        {
            _isRunOutOfMoneyFlowRun = true;
        }

        public async Task<double> RequestCoins()
        {
            var bonus = await GetBonus();

            // No pending bonus of this type yields 0 coins without contacting the collect
            // endpoint.
            if (bonus == null)
                return 0.0;

            var response = await CollectBonus(bonus);

            // A null response means collection failed with a recoverable error, which is reported
            // as 0 coins.
            if (response == null)
                return 0.0;

            return bonus.GetBonusValue();
        }

        private async Task<UserBonus> GetBonus()
        {
            await _userBonusService.Refresh();

            // Only the first bonus of the OutOfTokensCoins type is used, even when several exist.
            return _userBonusService.GetBonuses(BonusTypeId.OutOfTokensCoins).FirstOrDefault();
        }

        private async Task<CollectUserBonusResponse> CollectBonus(UserBonus bonus)
        {
            // Recoverable exceptions from Collect are turned into a null response instead of
            // propagating. Other exceptions still reach the caller.
            var response = await Exec
               .AsyncBlock(() => _userBonusService.Collect(bonus.BonusId))
               .With(func => _executionStrategies.ReturnOnRecoverableException(func, default(CollectUserBonusResponse)))
               .Build();

            // The local bonus list is trimmed only after a successful collect, using the type and
            // id the server returned.
            if (response != null)
                _userBonusService.RemoveBonus(response.BonusType, response.BonusId);

            return response;
        }
    }
}
