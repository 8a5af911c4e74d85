/*
 * Data objects passed from the converters to minigame 284: opening win amounts, each pick's leaf
 * outcome, and restored picks with winner tallies.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame284
{
	public class InitDto: DtoBase
	{
		public int[] WinAmounts;
	}

	public class ItemDto : DtoBase
	{
		public enum LeafType
		{
			GoldenLeaf = 0,
			Flower = 1,
			Creature = 2,
		}

		public LeafType WinType;
		public bool Finished;
	}

	public class RestoreDto : DtoBase
	{
		public RestoredItem[] Items;
		public RestoredWinner[] Winners;
	}
}
