/*
 * Sharing payload carrying a coin amount, set once in the constructor, and reporting the
 * LottoBonus event.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class LottoBonusSharing : SharingBase
	{
		public LottoBonusSharing(double coins)
		{
			Coins = coins;
		}

		public double Coins { get; private set; }

		public override SharingEvent Event
		{
			get { return SharingEvent.LottoBonus;}
		}
	}
}
