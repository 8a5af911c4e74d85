/*
 * Carries a mega-win coin amount for sharing, optionally tagged with the game it happened in.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class MegaWinSharing : SharingBase
	{
		/// <summary>
		/// GameId stays 0 when only this constructor is used.
		/// </summary>
		public MegaWinSharing(double coins)
		{
			Coins = coins;
		}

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
