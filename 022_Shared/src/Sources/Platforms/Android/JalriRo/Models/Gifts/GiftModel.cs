/*
 * Holds one gift as a token, coupon type and id; the constructor takes them in that order.
 */
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Shared.Gifts.Model
{
	public class GiftModel
	{
		public string Token;
		public long Id;

		public CouponType Type;

		public GiftModel(string token, CouponType type, long id)
		{
			Token = token;
			Type = type;
			Id = id;
		}
	}
}
