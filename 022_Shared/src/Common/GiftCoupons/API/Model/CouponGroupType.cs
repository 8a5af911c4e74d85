/*
 * Coupon group kinds; Unknown is -1, so default(CouponGroupType) is 0, which matches no member.
 */
namespace BRITEVEX.GiftCoupons.API.Model
{
    public enum CouponGroupType
    {
        Unknown = -1,
        Coins = 1,
        MysteryGift = 6,
        GiftAfterPurchase = 7,
        Collectibles = 8
    }
}
