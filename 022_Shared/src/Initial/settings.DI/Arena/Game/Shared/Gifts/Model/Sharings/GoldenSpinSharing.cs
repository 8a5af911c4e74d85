/*
 * Sharing payload with a bonus amount; its Event is RespinMegaBonus, the same value
 * RespinMegaBonusSharing returns.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
    public class GoldenSpinSharing : SharingBase
    {
		public GoldenSpinSharing(double bonusAmount)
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
