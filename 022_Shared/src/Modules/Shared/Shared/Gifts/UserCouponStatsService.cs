/*
 * Caches the player's daily coupon statistics from the gift API and answers questions about them.
 * The queries mean little until Refresh has stored stats: before that the stats array is null,
 * group lookups return null, limits return -1 and counts return 0. Lookups by coupon kind go from
 * kind to group, then to that group's stats, then to the kind's entry inside the group. Refresh
 * also copies the gift-after-purchase settings into the shared settings object and records when
 * the daily send counts reset.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using SYDENOR.Common.Logging;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Settings;
using XLog;

namespace BRITEVEX.Shared.Gifts
{
    public class UserCouponStatsService : IUserCouponStatsService
    {
        private readonly IGiftApi _giftApi;
        private readonly GiftAfterPurchaseSettings _giftAfterPurchaseSettings;
        /// <summary>
        /// Null until the first response that carries stats; set to an empty array after an API
        /// error.
        /// </summary>
        private CouponGroupDailyStatus[] _dailyStats;
        private bool _collectAllAvailable;
        private DateTime _sendGiftsResetTime;

        public UserCouponStatsService(IGiftApi giftApi, GiftAfterPurchaseSettings giftAfterPurchaseSettings)
        {
            _giftApi = giftApi;
            _giftAfterPurchaseSettings = giftAfterPurchaseSettings;
        }

        public async Task<bool> Refresh()
        {
            try
            {
                var userStatsResponse = await _giftApi.GetTodayReceivers();

                // The reset time is stored even when the response carries no daily stats.
                _sendGiftsResetTime = DateTime.UtcNow + TimeSpan.FromMilliseconds(userStatsResponse.millisToReset);

                // Without daily stats, the settings, the collect-all flag and the previous stats
                // are left as they were, and Refresh returns false.
                if (userStatsResponse.dailyStats != null)
                {
                    if (userStatsResponse.userSettings != null && userStatsResponse.userSettings.giftUponPurchase != null)
                    {
                        _giftAfterPurchaseSettings.IsAvailableInSettings = userStatsResponse.userSettings.giftUponPurchase.enabled;
                        _giftAfterPurchaseSettings.SettingsCooldownInSeconds = userStatsResponse.userSettings.giftUponPurchase.remainingCoolDownSec;
                    }
                    
                    _collectAllAvailable = userStatsResponse.collectAllAvailable;
                    _dailyStats = userStatsResponse.dailyStats;
                    return true;
                }
            }
            catch (AppException e)
            {
                // Only AppException is handled here: stats are emptied, collect-all is turned off,
                // the reset moves a day ahead and Refresh returns false. Other exceptions reach
                // the caller.
                _sendGiftsResetTime = DateTime.UtcNow.AddDays(1);
                _collectAllAvailable = false;
                _dailyStats = Array<CouponGroupDailyStatus>.Empty;
                Log.Error(LogCategory.Feature | LogCategory.Api, "Error checking user bonuses", e);
            }

            return false;
        }

        public CouponGroupDailyStatus[] GetDailyStats()
        {
            return _dailyStats;
        }

        public CouponGroupDailyStatus GetDailyStatsByGroup(CouponGroupKind couponGroupKind)
        {
            return _dailyStats?.FirstOrDefault(ds => ds.groupId == couponGroupKind.Id);
        }

        public bool CanSendGiftTo(CouponGroupKind couponGroupKind, string receiverSnId)
        {
            var couponGroupDailyStats = GetDailyStatsByGroup(couponGroupKind);

            // True when the group has no stats or no per-kind entries. Otherwise it is false if
            // the receiver appears in any kind's receiver list, so a gift of one kind to that
            // receiver blocks every kind in the group.
            return couponGroupDailyStats == null || couponGroupDailyStats.types == null ||
                   !couponGroupDailyStats.types.SelectMany(t => t.receivers).Contains(receiverSnId);
        }

        public int GetCollectLimit(CouponKind couponKind)
        {
            var dailyStats = GetDailyStatsByCoupon(couponKind);

            // -1 means there are no stats for the coupon's group, either because Refresh has not
            // stored any or because the kind maps to no group.
            return dailyStats != null ? dailyStats.collectLimit : -1;
        }

        public int GetSendLimit(CouponKind couponKind)
        {
            var dailyStats = GetDailyStatsByCoupon(couponKind);

            return dailyStats != null ? dailyStats.sendLimit : -1;
        }

        public int GetCollectedStatus(CouponKind couponKind)
        {
            var couponDailyStats = GetCouponDailyStats(couponKind);

            return couponDailyStats != null ? couponDailyStats.collected : 0;
        }

        public int GetSentStatus(CouponKind couponKind)
        {
            var couponDailyStats = GetCouponDailyStats(couponKind);

            return couponDailyStats != null ? couponDailyStats.sent : 0;
        }

        /// <summary>
        /// A limit of zero or less, including the -1 for missing stats, never counts as reached;
        /// e.g. a limit of 5 with 5 sent gives true, and with 4 sent gives false.
        /// </summary>
        public bool ReachedSentLimit(CouponKind couponKind)
        {
            var sendLimit = GetSendLimit(couponKind);

            var result = false;

            if (sendLimit > 0)
            {
                result = sendLimit - GetSentStatus(couponKind) <= 0;
            }

            return result;
        }

        public bool CollectAllAvailable()
        {
            return _collectAllAvailable;
        }
        
        private CouponKindDailyStatus GetCouponDailyStats(CouponKind couponKind)
        {
            CouponKindDailyStatus couponKindDailyStatus = null;

            var dailyStats = GetDailyStatsByCoupon(couponKind);

            if (dailyStats != null && dailyStats.types != null)
            {
                // Searches only inside the group the kind belongs to.
                couponKindDailyStatus = dailyStats.types.FirstOrDefault(t => t.typeId == couponKind.Id);
            }

            return couponKindDailyStatus;
        }

        private CouponGroupDailyStatus GetDailyStatsByCoupon(CouponKind couponKind)
        {
            CouponGroupDailyStatus dailyStat = null;

            var couponGroupKind = CouponGroupKind.GetCouponGroupKindByCouponId(couponKind);

            if (couponGroupKind != null)
            {
                dailyStat = GetDailyStatsByGroup(couponGroupKind);
            }

            return dailyStat;
        }

        /// <summary>
        /// Turns negative once the reset time has passed. Before any Refresh it is far negative,
        /// because the field still holds the default DateTime, which is the minimum value.
        /// </summary>
        public TimeSpan TimeToResetGifts
        {
            get { return _sendGiftsResetTime - DateTime.UtcNow; }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("UserCouponStatsService");
    }
}
