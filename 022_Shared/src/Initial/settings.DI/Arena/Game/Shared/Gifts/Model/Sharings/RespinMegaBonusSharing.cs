/*
 * Sharing payload with a bonus amount that only the class can set, reporting the RespinMegaBonus
 * event.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class RespinMegaBonusSharing : SharingBase
    {
		public RespinMegaBonusSharing(double bonusAmount)
		{
		    BonusAmount = bonusAmount;
		}

		public override SharingEvent Event
		{
			get { return SharingEvent.RespinMegaBonus;}
		}

        public  double BonusAmount { get; private set; }
    }
}
