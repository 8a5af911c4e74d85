namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class CollectAllGiftsResponse
    {
        public CollectedCouponInfo[] collectedCoupons;
    }
}
