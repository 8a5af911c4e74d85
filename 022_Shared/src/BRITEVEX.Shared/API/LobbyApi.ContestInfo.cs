using System.Threading.Tasks;
using BRITEVEX.Tournamania.API.Contest.Dto;

namespace BRITEVEX.Shared.API
{
    public partial class LobbyApi
    {
        // A machine's contest as the slot preloader asks for it with the machine's start: the user's place and the
        // players around them, with the prize distribution, and the high scores when any are asked for.
        public Task<ContestInfoResponse> GetContestsInfo(long contestId, int gameSubTypeId, int nextUsersLimit, int highScoresLimit)
        {
            return GetContest(contestId, gameSubTypeId, highScoresLimit > 0, true, nextUsersLimit);
        }
    }
}
