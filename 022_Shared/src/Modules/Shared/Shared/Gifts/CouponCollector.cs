/*
 * Turns a collected coupon into a balance change and a result the caller acts on: Ok, OkClose for
 * five- or ten-free-spin coupons, or Play for mystery gifts.
 */
namespace BRITEVEX.Shared.Gifts
{
    using API.Model.Gifts;
    using BRITEVEX.Contracts.Balance;

    public class CouponCollector : ICouponCollector
    {
        private readonly IBalanceProvider _balanceProvider;

        public CouponCollector(IBalanceProvider balanceProvider)
        {
            _balanceProvider = balanceProvider;
        }

        public CouponCollectResult Collect(CouponKind kind, CollectedCouponInfo collectedCouponInfo)
        {
            // This test runs before the kind tests, so any gift-after-purchase coupon credits
            // coins whatever its kind; e.g. real balance 100 and quantity 50 gives 150.
            if (kind.Equals(CouponKind.FreeCoins)
                || CouponGroupKind.GetCouponGroupKindById(collectedCouponInfo.groupId).Equals(
                    CouponGroupKind.GiftAfterPurchase))
            {
                _balanceProvider.Balance.SetRealBalance(_balanceProvider.Balance.RealBalance + collectedCouponInfo.quantity);
                return CouponCollectResult.Ok;
            }

            if (kind.Equals(CouponKind.FreeSpins5) || kind.Equals(CouponKind.FreeSpins10))
                return CouponCollectResult.OkClose;

            if (kind.Equals(CouponKind.MysteryGift))
            {
                return CouponCollectResult.Play;
            }

            return CouponCollectResult.Ok;
        }
    }
}
