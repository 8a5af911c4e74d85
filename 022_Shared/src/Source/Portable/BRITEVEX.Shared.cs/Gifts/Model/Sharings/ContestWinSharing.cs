/*
 * Holds a contest result (place, total players, coins) for sharing in public fields that stay
 * writable after construction, and reports the giftless event.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class ContestWinSharing : SharingBase
	{
		public int Place;
		public int TotalPlayers;
		public double Coins;

		public ContestWinSharing(int place, int totalPlayers, double coins)
		{
			Place = place;
			TotalPlayers = totalPlayers;
			Coins = coins;
		}

		public override SharingEvent Event
		{
			get { return SharingEvent.Giftless; }
		}
	}
}
