/*
 * Wraps a daily bonus amount for sharing, and the event it reports is the mega-bonus one.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class DailyBonusSharing : SharingBase
	{
		public DailyBonusSharing(double bonusAmount)
		{
			BonusAmount = bonusAmount;
		}

		public override SharingEvent Event
		{
			get { return SharingEvent.MegaBonus; }
		}

		public double BonusAmount { get; private set; }
	}
}
