/*
 * Requests a user's winnings history since a timestamp given in milliseconds.
 */
using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class GetWinningsHistoryFromRequest : AuthenticatedRequestBase
    {
        public string userId;
        public long historySinceTsInMillis;
    }
}
