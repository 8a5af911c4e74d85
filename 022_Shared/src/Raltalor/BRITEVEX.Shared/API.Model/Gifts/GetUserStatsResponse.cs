using System.Diagnostics.CodeAnalysis;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class GetUserStatsResponse
    {
        public long millisToReset;
        public bool collectAllAvailable;
        public UserStatsSettings userSettings;
        public CouponGroupDailyStatus[] dailyStats;
    }

    public class CouponGroupDailyStatus
    {
        public int groupId;
        public int sendLimit;
        public int collectLimit;
        public CouponKindDailyStatus[] types;
    }

    public class CouponKindDailyStatus
    {
        public int typeId;
        public int sent;
        public int collected;
        public string[] receivers;
    }

    public class UserStatsSettings
    {
        public GiftAfterPurchaseSettingsResponce giftUponPurchase;
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class GiftAfterPurchaseSettingsResponce
    {
        public bool enabled;
        public int remainingCoolDownSec;
    }
}
