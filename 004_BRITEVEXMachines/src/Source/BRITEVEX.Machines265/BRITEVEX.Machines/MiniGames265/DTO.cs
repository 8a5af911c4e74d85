/*
 * Data used to rebuild a round: RestoreConverter fills the intro pick and then one fireworks pick
 * per later history step.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame262
{
	public class RestoreDto : DtoBase
	{
		public IntroPickDto IntroPick;
		public FireworksPickDto[] FireworksPicks;
	}

	public class IntroPickDto : DtoBase
	{
		public int Picks;
		public int Selection;
	}

	public class FireworksPickDto : DtoBase
	{
		public bool IsBigWin;
		public int[] zIcons;
		public int Selection;
	}
}
