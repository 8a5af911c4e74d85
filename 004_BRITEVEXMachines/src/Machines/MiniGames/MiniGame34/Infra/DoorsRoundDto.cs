/*
 * Door-round result that adds the picked icon and how often it occurs.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame34 {
	public class DoorsRoundDto : CommonDto {
		public int Current;
		public int Count;

		public DoorsRoundDto( int counter, int totalWin, int picks ) : base( counter, totalWin, picks ) {
		}
	}
}
