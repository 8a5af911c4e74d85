/*
 * Request that collects a coupon by its token, and the response with the new balance, reward, spin
 * amount and tier data. tier_multiplier is nullable, so it can be absent.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class GainGiftRequest : AuthenticatedRequestBase
    {
        public string sessionId;
        public Server.Model.ClientType client_type_id;
        public string version;

        public string p_coupon_token;

        public readonly string cmd = "collect_coupon";
    }

    public class GainResponse
    {
        public double balance;
        public int tier_id;
        public double reward;
        public int spin_amount;
        public int game_gift_type;
        public double? tier_multiplier;
    }
}
