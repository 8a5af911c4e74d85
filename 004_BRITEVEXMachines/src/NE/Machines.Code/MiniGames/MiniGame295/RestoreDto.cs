/*
 * Filled by RestoreConverter; SelectedStates stays null when the response has no icons.
 */
using System.Collections.Generic;
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame295
{
	public class RestoreDto : DtoBase
	{
		public int Picks;
		public int Multiplier;
		public long Points;
		public List<int> SelectedIndexes;
		public List<string> SelectedStates;
	}
}
