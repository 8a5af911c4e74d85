/*
 * Answers star dice spin and collect calls with fixed results and no server call; collect takes
 * its balance from the injected provider.
 */
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using Core;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models.DiceBonus;
using BRITEVEX.Contracts.Balance;

namespace BRITEVEX.Bonuses.API
{
    public class FakeStarDiceBonusApi : IStarDiceBonusApi
    {
        private readonly IBalanceProvider _balanceProvider;

        public FakeStarDiceBonusApi(IBalanceProvider balanceProvider) {
            _balanceProvider = balanceProvider;
        }

        public Task<SpinStarDiceBonusResponse> SpinDiceBonus()
        {
            // Fixed spin result whose totalAmount 3333 equals baseAmount 1111 times winMultiplier
            // 3.
            return Task.FromResult(new SpinStarDiceBonusResponse
            {
                winIndex = 1,
                winMultiplier = 3,
                jokerMultiplier = 7,
                baseAmount = 1111,
                totalAmount = 3333
            });
        }

        public Task<CollectStarDiceBonusResponse> CollectDiceBonus()
        {
            // The balance is read from the provider at call time, so it reflects the current real
            // balance.
            return Task.FromResult(new CollectStarDiceBonusResponse
            {
                bonusValue = 1,
                balance = _balanceProvider.Balance.RealBalance
            });
        }

        private void ApiError()
        {
            throw new ApiResponseException("test api error", -1, null);
        }

        private void AlreadyCollectedError()
        {
            throw new ApiResponseException("test api error", -9, null);
        }

        private void AppError()
        {
            throw new AppException("test app error");
        }
    }
}
