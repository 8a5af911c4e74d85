/*
 * Mutable state of one jackpot pool: its prize, rate, winners, status, type and minimum bet.
 */
namespace BRITEVEX.Jackpot.API.Model
{
	public class JackpotPool
	{
		public long Id;
		public string Name;
		public double Prize;
		public double Rate;
		public JackpotWinnerModel Winner;
		public JackpotWinnerModel ClosedByWinner;
		public JackpotPoolStatus Status;
		public double MinBetAmount;
		public JackpotPoolType Type;
	}
}
