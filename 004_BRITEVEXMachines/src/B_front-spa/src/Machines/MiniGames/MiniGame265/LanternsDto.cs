/*
 * Plain data objects filled by the server converters and handed to the bonus scenes: the restore
 * position, the initial picks and free spins, each lantern pick's result, and the outcome of a
 * panda round.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.MiniGame265;

namespace BRITEVEX.Machines.MiniGames.MiniGame265
{
	public class RestoreDto : DtoBase
	{
		public int RestoreIndex;
	}

	public class LanternsInitDto : DtoBase
	{
		public int Picks;
		public int FreeSpins;
	}

	public class LanternsRestoreDto : LanternsInitDto
	{
		public int[] Lanterns;
		public LanternType[] Types;
	}

	public class LanternsDto : DtoBase
	{
		public LanternType Type;
		public int Amount;
		public int Lantern;
		public bool Last;
		public LanternType[] Types;
	}
	public class LanternsLastDto : LanternsDto
	{
	}
	public class PandaRoundDto : DtoBase
	{
	    public bool IsWin;
	    public int UserSelection;
	}
}
