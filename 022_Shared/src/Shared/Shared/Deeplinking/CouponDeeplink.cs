/*
 * A deeplink that carries a coupon token taken from a url, along with the full set of parsed
 * parameters.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Deeplinking
{
    public class CouponDeeplink : DeeplinkBase
    {
        public readonly string CouponToken;

        public CouponDeeplink(string couponToken, Dictionary<string, string> parameters) : base(parameters)
        {
            CouponToken = couponToken;
        }
    }
}
