/*
 * Request that sends friend ids as one string, and the per-user high-score row with balance,
 * names, level and id.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class GetHighscoresRequest : AuthenticatedRequestBase
    {
        public string friend_ids;

        public readonly string cmd = "GET_HIGH_SCORES";
    }

    public class UserHighscore
    {
        public double balance;
        public string first_name;
        public long level;
        public string last_name;
        public string sn_id;
    }
}
