/*
 * Data shapes for a user's daily coupon statistics, grouped by coupon group and then by coupon
 * type, plus gift-after-purchase settings.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class GetUserStatsResponse
    {
        public long millisToReset;
        public bool collectAllAvailable;
        public UserStatsSettings userSettings;
        public CouponGroupDailyStatus[] dailyStats;

        public static implicit operator string[](GetUserStatsResponse stats)
        {
            // A null response or null dailyStats gives null, while an empty dailyStats gives an
            // empty array.
            if (stats == null || stats.dailyStats == null) return null;
            // Flattens receivers across all groups and types, skipping null groups, null types and
            // null receiver arrays, and removes duplicates. For example, receivers ["a","b"] in
            // one type and ["b"] in another yield ["a","b"]. Null strings inside a receivers array
            // are kept.
            return stats.dailyStats.Where(g => g != null && g.types != null).SelectMany(g => g.types)
                .Where(t => t != null && t.receivers != null).SelectMany(t => t.receivers).Distinct().ToArray();
        }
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
