namespace BRITEVEX.Shared.API.Model.Gifts
{
    /// <summary>
    /// Authenticated request for one coupon token, with cmd fixed to collect_coupon.
    /// </summary>
    public class GainRequest : AuthenticatedRequestBase
    {
        public string couponToken;

        public readonly string cmd = "collect_coupon";
    }
}
