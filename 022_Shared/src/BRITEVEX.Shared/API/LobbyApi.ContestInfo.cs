/*
 * GetContestsInfo calls GetContest, asking for high scores only when highScoresLimit is above
 * zero, and passes true and nextUsersLimit.
 */
using System.Threading.Tasks;
using BRITEVEX.Tournamania.API.Contest.Dto;

namespace BRITEVEX.Shared.API
{
    public partial class LobbyApi
    {
        public Task<ContestInfoResponse> GetContestsInfo(long contestId, int gameSubTypeId, int nextUsersLimit, int highScoresLimit)
        {
            return GetContest(contestId, gameSubTypeId, highScoresLimit > 0, true, nextUsersLimit);
        }
    }
}
