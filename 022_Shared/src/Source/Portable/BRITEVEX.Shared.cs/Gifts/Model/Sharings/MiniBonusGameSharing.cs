/*
 * Carries a mini bonus game result for sharing: coins won, game name and game id.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class MiniBonusGameSharing : SharingBase
	{
		/// <summary>
		/// Coins arrive as a long and are stored widened to double.
		/// </summary>
		public MiniBonusGameSharing(long coins, string gameName, int gameId)
		{
			Coins = coins;
			GameName = gameName;
			GameId = gameId;
		}

		public override SharingEvent Event
		{
			get { return SharingEvent.MiniBonusGame; }
		}

		public double Coins { get; private set; }

		public string GameName { get; private set; }
		public int GameId { get; private set; }
	}
}
