/*
 * Authenticated request for contest information. It names the user, client type, contest instance
 * and game type. It also says which optional parts to include and sets limits on high scores and
 * following users.
 */
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Server.Model;

namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class GetContestsInfoRequest : AuthenticatedRequestBase
    {
        public GetUserInfoResponse userInfo;
        public ClientType client_type_id;
        public string userId;
        public string user_sn_id;
        public int userLevel;
        public long contestInstanceId;
        public int gameTypeId;
        public int gameSubTypeId;
        public bool includeTargetScores;
        public bool includePrizesDistribution;
        public bool showOtherContests;
        public bool showContestInfo;
        public int highScoresLimit;
        public int nextUsersLimit;
    }
}
