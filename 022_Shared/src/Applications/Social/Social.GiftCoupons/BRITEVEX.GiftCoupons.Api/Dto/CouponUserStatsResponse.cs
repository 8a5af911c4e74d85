/*
 * Plain data classes that nest into one per-user coupon stats payload. The response holds a reset
 * countdown in milliseconds, a collect-all flag, gift-after-purchase settings with a cooldown in
 * seconds, and one daily entry per coupon group. Each group entry gives its send and collect
 * limits plus per-type sent and collected counts with receiver ids.
 */
namespace BRITEVEX.GiftCoupons.API.Dto
{
    using BRITEVEX.GiftCoupons.API.Model;

    public class CouponUserStatsResponse
    {
        public long millisToReset;
        public bool collectAllAvailable;

        public CouponUserStatsSettingsDto userSettings;
        public CouponGroupDailyStatus[] dailyStats;
    }

    public class CouponUserStatsSettingsDto
    {
        public GiftAfterPurchaseSettingsDto giftUponPurchase;
    }

    public class GiftAfterPurchaseSettingsDto
    {
        public bool enabled;
        public int remainingCoolDownSec;
    }

    public class CouponGroupDailyStatus
    {
        public CouponGroupType groupId;

        public int sendLimit;
        public int collectLimit;

        public CouponKindDailyStatusDto[] types;
    }

    public class CouponKindDailyStatusDto
    {
        public CouponType typeId;

        public int sent;
        public int collected;

        public string[] receivers;
    }
}
