/*
 * Plain data holder with an id, an amount and a count.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame284
{
	public class RestoredWinner
	{
		public int Id;
		public int Amount;
		public int Count;
	}
}
