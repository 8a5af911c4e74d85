namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class MegaWinSharing : SharingBase
	{
		public MegaWinSharing(double coins)
		{
			Coins = coins;
		}

		// The win on a machine the sharing names (the V3 mega-win controller's form).
		public MegaWinSharing(double coins, int gameId) : this(coins)
		{
			GameId = gameId;
		}

		public double Coins { get; private set; }
		public int GameId { get; private set; }

		public override SharingEvent Event
		{
			get { return SharingEvent.MegaWin; }
		}
	}
}
