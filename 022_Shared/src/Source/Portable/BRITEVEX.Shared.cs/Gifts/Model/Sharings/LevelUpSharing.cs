/*
 * Describes a level-up to share: the level reached, held as a long, and the coins awarded,
 * reported as the level-up event.
 */
namespace BRITEVEX.Shared.Gifts.Model.Sharings
{
	public class LevelUpSharing : SharingBase
	{
		public long Level { get; private set; }

		public LevelUpSharing(long level, double coins)
		{
			Level = level;
			Coins = coins;
		}

		public override SharingEvent Event
		{
			get { return SharingEvent.LevelUp; }
		}

		public double Coins { get; private set; }
	}
}
