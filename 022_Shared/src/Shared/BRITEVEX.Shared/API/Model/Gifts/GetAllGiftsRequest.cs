/*
 * Authenticated request that lists a user's coupons, with a flag to ask for all of them.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class GetAllGiftsRequest : AuthenticatedRequestBase
    {
        public bool allCoupons;
        public string sessionId;
        public string userSnId;

        public readonly string cmd = "getValidateUserCoupons.do";
    }
}
