/*
 * Abstract data base type carrying a level amount, total win and icon array.
 */
namespace NewMinigameEngine.Core
{
	public abstract class DtoBase
	{
		public long LevelAmount;
		public long TotalWin;
		public int[] Icons;
	}
}
