/*
 * Public entry point that passes a time value unchanged to GetWinningsHistoryFromTime.
 */
using System.Threading.Tasks;
using BRITEVEX.Tournamania.API.Contest.Dto;

namespace BRITEVEX.Shared.API
{
    public partial class LobbyApi
    {
        public Task<ContestWinningResponse> GetWinningsHistorySince(long time)
        {
            return GetWinningsHistoryFromTime(time);
        }
    }
}
