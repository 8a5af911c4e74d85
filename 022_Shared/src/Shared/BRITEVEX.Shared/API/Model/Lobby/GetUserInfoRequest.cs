/*
 * User profile request and response. The response adds a derived readiness check and a copy
 * helper.
 */
using System;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.API.Model.Lobby
{
    public class GetUserInfoRequest : AuthenticatedRequestBase
    {
        public string app_version;

        public readonly string cmd = "GET_USER_INFO";
    }

    public class GetUserInfoResponse
    {
        public double balance;
        public double coin_gift_amount;
        public int display_lucy_intro_from_level;
        public double experience;
        public string first_name;
        public bool is_one_week_since_last_payment;
        public bool is_payer;
        public string last_name;
        public int level;
        public double lucy_gift_amount;
        public long lucy_last_ts;
        public long next_level_experience;
        public long prev_level_experience;

        public bool IsLucyGiftReady
        {
            // lucy_last_ts is read as Unix seconds, turned into a local date and compared with
            // today's local date. Any other day, past or future, reads as ready, so a value of 0
            // gives ready.
            get { return DateTime.Today != new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(lucy_last_ts).ToLocalTime().Date; }
        }

        public GetUserInfoResponse Clone()
        {
            // MemberwiseClone is enough here because every field is a value type or a string.
            return (GetUserInfoResponse)MemberwiseClone();
        }
    }
}
