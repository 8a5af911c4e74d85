/*
 * Level range from and to, with the list of bets, as received.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotEligibilityScreenDto
	{
		public int from_level;
		public int to_level;
		public double[] bets;
	}
}
