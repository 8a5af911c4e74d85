/*
 * Request for the user's current tier, with a const command name, and the response giving the
 * current tier, an optional next tier, loyalty points and two server time values.
 */
using System;

namespace BRITEVEX.Shared.API.Model.Lobby
{
    public class GetUserTierInfoRequest
    {
        public const string cmd = "user_tier_info.do";
        public string session_id;
        public string id_for_vendor;
        public string user_sn_id;
        public string user_id;
        public string mac_address;
    }

    public class GetUserTierInfoResponse
    {
        public int currentTierId;
        public int? nextTierId;
        public int loyaltyPoints;
        public double ServerTime;
        public DateTime ServerTimestampOnResponse;
    }
}
