/*
 * Supplies coupon settings for this partial class. It exposes the last collected coupon token,
 * read from the _appSettings field, and a fixed list of four system-to-user bonus type codes. It
 * also provides a format template for token types.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.API.Model.LuckySpin;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.CouponService
{
    public partial class CouponSettings
    {
        /// <summary>
        /// One static array is shared by all instances and is returned as it is by
        /// SystemToUserCouponTypes. Each enum value is cast to its int code.
        /// </summary>
        private static readonly int[] SystemToUserTypes =
        {
            (int)UserBonusType.FreeSpinsSystemToUserCoupon,
            (int)UserBonusType.FreeCoinsSystemToUserPromotionCoupon,
            (int)UserBonusType.FreeCoinsSystemToUserCompensationCoupon,
            (int)UserBonusType.FreeSpinsSystemToUserCompensationCoupon
        };

        public SettingProperty<string> LastCollectedCouponToken
        {
            get { return _appSettings.LastCollectedCouponToken; }
        }

        public IEnumerable<int> SystemToUserCouponTypes
        {
            get { return SystemToUserTypes; }
        }

        // value chosen: no file of the sources gives it
        public string TokenTypeTemplate
        {
            // {0} is a composite format placeholder, so string.Format(TokenTypeTemplate, 5) gives
            // "_5_".
            get { return "_{0}_"; }
        }
    }
}
