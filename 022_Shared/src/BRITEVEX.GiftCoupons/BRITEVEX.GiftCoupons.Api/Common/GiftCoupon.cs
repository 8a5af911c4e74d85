/*
 * Immutable wrapper around one coupon token, with a shared Empty instance holding an empty token.
 */
namespace BRITEVEX.GiftCoupons.API.Model
{
    public class GiftCoupon
    {
        public readonly string CouponToken;

        public GiftCoupon(string couponToken)
        {
            CouponToken = couponToken;
        }

        public static readonly GiftCoupon Empty = new GiftCoupon(string.Empty);
    }
}
