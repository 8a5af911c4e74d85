using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    // The user's contest winnings (LobbyApi.GetWinningsHistory), all of them or those since a time (milliseconds).
    public class GetWinningsHistoryFromRequest : AuthenticatedRequestBase
    {
        public string userId;
        public long historySinceTsInMillis;
    }
}
