/*
 * Carries a shared bonus-game result: game name and id, coins won and an optional icon id, and
 * always reports the bonus-game sharing event.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class BonusGameSharing : SharingBase
	{
		public BonusGameSharing(string gameName, double coins, int gameId, int? iconId = null)
		{
			GameName = gameName;
			Coins = coins;
			GameId = gameId;
			IconId = iconId;
		}

		public int GameId { get; private set; }
		public string GameName { get; private set; }

		/// <summary>
		/// Null unless the caller passes an icon id, because the constructor defaults it to null.
		/// </summary>
		public int? IconId { get; private set; }

		public override SharingEvent Event
		{
			get
			{
				return SharingEvent.BonusGame;
			}
		}

		public double Coins { get; private set; }
	}
}
