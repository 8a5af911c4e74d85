/*
 * Authenticated request that names a coupon token to collect, with session, client type, version
 * and user id fields, and carries a fixed command name.
 */
using BRITEVEX.Shared.API.Infra;


namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class CollectGiftRequest : AuthenticatedRequestBase
    {
        public string sessionId;
        public Server.Model.ClientType client_type_id;
        public string version;
        public string userSnId;
        public string couponToken;

        public readonly string cmd = "collectCoupon.do";
    }
}
