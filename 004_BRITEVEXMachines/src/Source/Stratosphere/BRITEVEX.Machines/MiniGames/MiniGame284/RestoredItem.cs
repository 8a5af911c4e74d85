namespace BRITEVEX.Machines.MiniGames.MiniGame284
{
	// A leaf the player picked before the game was restored: its place in the pool, what it held and the icon value.
	public class RestoredItem
	{
		public int Id;
		public ItemDto.LeafType WinType;
		public int Value;
	}
}
