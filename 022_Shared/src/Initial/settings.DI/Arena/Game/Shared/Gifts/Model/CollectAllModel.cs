/*
 * Holds coupon data together with a collected-rewards amount, both fixed at construction.
 */
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Shared.Gifts.Model
{
	public class CollectAllModel
	{
		public readonly CouponData<Coupon[]> Coupons;
		public readonly double CollectedRewards;

		public CollectAllModel(CouponData<Coupon[]> coupons, double collectedRewards)
		{
			Coupons = coupons;
			CollectedRewards = collectedRewards;
		}
	}
}
