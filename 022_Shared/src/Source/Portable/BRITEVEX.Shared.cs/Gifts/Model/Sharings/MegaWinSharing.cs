namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class MegaWinSharing : SharingBase
	{
		public MegaWinSharing(double coins)
		{
			Coins = coins;
		}

		public double Coins { get; private set; }
		public int GameId { get; private set; }

		public override SharingEvent Event
		{
			get { return SharingEvent.MegaWin; }
		}
	}
}
