namespace BRITEVEX.Machines.MiniGames.MiniGame284
{
	// A prize of the pool at restore: its index, its amount and how many picks have gone to it so far.
	public class RestoredWinner
	{
		public int Id;
		public int Amount;
		public int Count;
	}
}
