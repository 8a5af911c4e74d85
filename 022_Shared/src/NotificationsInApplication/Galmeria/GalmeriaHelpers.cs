/*
 * Two constant key strings, one for push data and one for a push coupon.
 */
namespace BRITEVEX.Shared.Notifications
{
    public static class Constants
    {
        public const string GalmeriaPushKey = "galmeria_push";

        public const string GalmeriaPushCouponKey = "apx_dpl";
    }
}
