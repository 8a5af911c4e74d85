/*
 * Pool id, prize, rate, status and a closing winner, as received.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotPoolDto
	{
		public long pool_id;
		public double prize;
		public double rate;
		public JackpotWinnerDto closed_by_winner;
		public string status;
	}
}
