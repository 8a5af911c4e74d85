/*
 * Synchronous coupon collection that returns Ok 0, OkClose 1 or Play 2.
 */
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Shared.Gifts
{
    public enum CouponCollectResult
    {
        Ok,
        OkClose,
        Play
    }

    public interface ICouponCollector
    {
        CouponCollectResult Collect(CouponKind kind, CollectedCouponInfo collectedCouponInfo);
    }
}
