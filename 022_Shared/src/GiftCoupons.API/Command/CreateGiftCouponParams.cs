/*
 * Immutable parameter that carries the evidence token for gift coupon creation.
 */
namespace BRITEVEX.GiftCoupons.API.Command
{
	public class CreateGiftCouponParams
	{
		public readonly string EvidenceToken;

		public CreateGiftCouponParams(string evidenceToken)
		{
			EvidenceToken = evidenceToken;
		}
	}
}
