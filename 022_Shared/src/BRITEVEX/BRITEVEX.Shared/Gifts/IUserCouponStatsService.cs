/*
 * Daily coupon statistics. Refresh is the only asynchronous member; the others read per-group or
 * per-kind limits, counts and send permission, plus the time left until gifts reset.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Shared.Gifts
{
    public interface IUserCouponStatsService
    {
        Task<bool> Refresh();
        CouponGroupDailyStatus[] GetDailyStats();

        CouponGroupDailyStatus GetDailyStatsByGroup(CouponGroupKind couponGroupKind);
        /// <summary>
        /// The receiver id is passed alongside the group, so the answer is asked per friend as well
        /// as per group.
        /// </summary>
        bool CanSendGiftTo(CouponGroupKind couponGroupKind, string receiverSnId);
        int GetCollectLimit(CouponKind couponKind);
        int GetSendLimit(CouponKind couponKind);
        int GetCollectedStatus(CouponKind couponKind);
        int GetSentStatus(CouponKind couponKind);
        bool ReachedSentLimit(CouponKind couponKind);
        bool CollectAllAvailable();
        TimeSpan TimeToResetGifts { get; }
    }
}
