/*
 * Authenticated request that asks for a coupon tied to an event type id, and the response that
 * returns a message and the resulting coupon type.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class CreateShareGiftRequest : AuthenticatedRequestBase
    {
        public Server.Model.ClientType client_type_id;
        public string version;

        public int p_event_type_id;

        public readonly string cmd = "create_event_coupon";
    }

    public class CreateShareGiftResponse
    {
        public string message;

        public CouponType coupon_type;
    }
}
