using System.Collections.Generic;
using BRITEVEX.Shared.API.Model.LuckySpin;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.CouponService
{
    public partial class CouponSettings
    {
        // The coupon types the server sends to a player itself (not a friend's gift): a coupon deeplink of one of these
        // is collected in any login mode.
        private static readonly int[] SystemToUserTypes =
        {
            (int)UserBonusType.FreeSpinsSystemToUserCoupon,
            (int)UserBonusType.FreeCoinsSystemToUserPromotionCoupon,
            (int)UserBonusType.FreeCoinsSystemToUserCompensationCoupon,
            (int)UserBonusType.FreeSpinsSystemToUserCompensationCoupon
        };

        /// <summary>The last coupon token collected, kept in the app's settings across login modes.</summary>
        public SettingProperty<string> LastCollectedCouponToken
        {
            get { return _appSettings.LastCollectedCouponToken; }
        }

        public IEnumerable<int> SystemToUserCouponTypes
        {
            get { return SystemToUserTypes; }
        }

        /// <summary>How a coupon token carries its type ({0}: the type's id).</summary>
        // value chosen: no file of the first commit gives it
        public string TokenTypeTemplate
        {
            get { return "_{0}_"; }
        }
    }
}
