/*
 * Base result built from server responses: a one-based counter, a pick count, the total win, a
 * Finished flag and values, which default to an empty array.
 */
using NewMinigameEngine.Core;


namespace BRITEVEX.Machines.MiniGames.MiniGame34 {
	public class CommonDto : DtoBase {
		public int Counter { get; private set; }
		public int Picks { get; private set; }
		public bool Finished;
		public int[] Values;

		public CommonDto( int counter, int totalWin, int picks = 1 ) {
			// Shifts the incoming counter by one, so 0 becomes 1.
			Counter = counter + 1;
			TotalWin = totalWin;
			Picks = picks;
			Values = new int[] { };
		}
	}
}
