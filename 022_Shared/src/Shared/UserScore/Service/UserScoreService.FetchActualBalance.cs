/*
 * Returns the awaited balance lookup's coins, or null when the lookup returns null.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.UserScore.Service
{
    public partial class UserScoreService
    {
        public async Task<double?> FetchActualBalance()
        {
            var info = await GetUserBalanceWithPossibleEmptyData();
            return info?.coins;
        }
    }
}
