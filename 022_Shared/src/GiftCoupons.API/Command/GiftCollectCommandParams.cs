/*
 * Mutable parameters for collecting a gift: coupon type, token, error popup context, cancellation
 * token and a gift-back flag.
 */
using System.Threading;
using SYDENOR.Common.UI;
using BRITEVEX.GiftCoupons.API.Model;

namespace BRITEVEX.GiftCoupons.API.Command
{
	public class GiftCollectCommandParams
	{
		public CouponType Type;
		public string Token;
		public IViewContext ErrorPopupsViewContext;
		public CancellationToken StopToken;
		public bool WithGiftBack;
	}
}
