/*
 * Mutable request describing a total bet change: the target bet and two flags.
 */
namespace BRITEVEX.Jackpot.API.Parameters
{
	public class ChangeTotalBetParams
	{
		public bool  HigherOrEqual;
		public double Bet;
		public bool DecreaseLine;
	}
}
