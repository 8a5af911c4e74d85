/*
 * Result entry pairing a coupon token with an integer status code.
 */
namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class CollectedCoupon
    {
        public string token;
        public int status;
    }
}
