/*
 * Coupon sending availability results with fixed values; Unknown is zero, which is also the
 * default value of an unset field.
 */
namespace BRITEVEX.GiftCoupons.API.Command
{
    public enum CouponSendingAvailabilityStatus
    {
        Unknown = 0,
        Available = 1,
        Cooldown = 2,
        NoFriends = 3,
        NoTradableCards = 4,
        NoFriendsPermissions = 5,
        FailedToGetStatus = 6,
        NoSocialNetwork = 7
    }
}
