/*
 * Caches the coupon flag and token in fields alongside persisted app settings. Values are read
 * once at construction. Each setter writes through to both the field and the persisted value,
 * while the getters return only the cached field. FirstLaunch is true only when the launch count
 * is exactly 1.
 */
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.CouponService
{
    public partial class CouponSettings
    {
        private readonly AppSettings _appSettings;

        private bool _needProcess;
        public readonly bool FirstLaunch;
        private string _couponToken;

        public CouponSettings( AppSettings appSettings )
        {
            _appSettings = appSettings;
            FirstLaunch = _appSettings.LaunchCount == 1;
            NeedProcessCoupon = _appSettings.NeedProcessCoupon.Value;
            CouponToken = _appSettings.FirstCouponToken.GetValueOrDefault();
        }

        public bool NeedProcessCoupon
        {
            set { _appSettings.NeedProcessCoupon.Value = _needProcess = value; }
            get { return _needProcess; }
        }

        public string CouponToken
        {
            get { return _couponToken; }
            set { _appSettings.FirstCouponToken.Value = _couponToken = value; }
        }
    }
}
