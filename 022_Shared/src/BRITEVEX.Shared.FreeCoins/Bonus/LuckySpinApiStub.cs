/*
 * Implements ILuckySpinBonusApi with fixed responses and no server call. GetValues waits 300 ms
 * and returns one bonus id and six values. CollectBonus waits 500 ms and returns a successful
 * collect with that same bonus id, a balance and a reel configuration.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using BRITEVEX.Shared.API.Bonus;
    using BRITEVEX.Shared.API.Model.LuckySpin;

    public class LuckySpinApiStub : ILuckySpinBonusApi
    {
        public async Task<GetBonusValuesResponse> GetValues(string uniqueId)
        {
            // Task.Delay has no ConfigureAwait here, so the code after it resumes on the caller's
            // context.
            await Task.Delay(300);
            return new GetBonusValuesResponse
                   {
                       bonusId = 21332123,
                       bonusValues = new double[] { 2, 3.5, 4, 4.5, 5, 10 }
                   };
        }

        public async Task<CollectBonusResponse> CollectBonus(long bonusId)
        {
            await Task.Delay(500);
            return new CollectBonusResponse
                   {
                       bonusId = 21332123,
                       bonusValue = 20000,
                       bonusType = "MGAP_BONUS",
                       bonusOperationStatus = "SUCCESSFUL",
                       balance = 20123,
                       bonusInfo = new BonusInfo
                                   {
                                       origTransactionAmount = 10000,
                                       winMultiplier = 2,
                                       reelsConfiguration = new int[][]
                                                            {
                                                                new int[] { 1, 3, 1 }, new int[] { 2, 4, 2 }, new int[] { 3, 5, 3 }
                                                            },
                                       srPoints = 123,
                                       trCredits = 22.2
                                   }
                   };
        }

        public Task<List<UserBonus>> GetUserBonuses()
        {
            throw new NotImplementedException();
        }
    }
}
