/*
 * Plain data holder that pairs an id with a win type and a value.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame284
{
	public class RestoredItem
	{
		public int Id;
		public ItemDto.LeafType WinType;
		public int Value;
	}
}
