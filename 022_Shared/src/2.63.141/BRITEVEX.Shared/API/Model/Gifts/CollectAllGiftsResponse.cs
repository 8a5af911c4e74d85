/*
 * Response shape for collecting all gifts: per-coupon results, coupons and collect data.
 */
namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class CollectAllGiftsResponse
    {
        public CollectedCouponInfo[] collectedCoupons;
        public Coupon[] Data;
        public BRITEVEX.Shared.API.Infra.CollectData CollectData;
    }
}
