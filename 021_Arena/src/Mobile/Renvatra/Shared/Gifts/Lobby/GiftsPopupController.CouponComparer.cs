/*
 * Total order for coupons: null sorts first, then coupons are ordered by couponId, then by
 * couponToken and token compared ordinally, so culture never affects the order.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
	public partial class GiftsPopupController
	{
		public class CouponComparer : IComparer<Coupon>
		{
			public int Compare(Coupon x, Coupon y)
			{
				if (ReferenceEquals(x, y))
					return 0;
				if (x == null)
					return -1;
				if (y == null)
					return 1;

				int result = x.couponId.CompareTo(y.couponId);
				if (result != 0)
					return result;

				result = string.CompareOrdinal(x.couponToken, y.couponToken);
				if (result != 0)
					return result;

				return string.CompareOrdinal(x.token, y.token);
			}
		}
	}
}
