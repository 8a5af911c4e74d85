using System.Threading.Tasks;

namespace BRITEVEX.Shared.UserScore.Service
{
    // The rest of UserScoreService for the IBalanceProvider of BRITEVEX.API: the server's balance now,
    // asked for without touching the local balance; null when the user score service could not answer.
    public partial class UserScoreService
    {
        public async Task<double?> FetchActualBalance()
        {
            var info = await GetUserBalanceWithPossibleEmptyData();
            return info?.coins;
        }
    }
}
