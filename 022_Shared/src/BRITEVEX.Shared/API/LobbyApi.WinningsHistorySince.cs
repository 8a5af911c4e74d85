using System.Threading.Tasks;
using BRITEVEX.Tournamania.API.Contest.Dto;

namespace BRITEVEX.Shared.API
{
    public partial class LobbyApi
    {
        // TournamaniaService's name (as the SM2 copy of LobbyApi has it) for the contests the user won since a time:
        // the same request and answer as GetWinningsHistoryFromTime, as that copy itself notes.
        public Task<ContestWinningResponse> GetWinningsHistorySince(long time)
        {
            return GetWinningsHistoryFromTime(time);
        }
    }
}
