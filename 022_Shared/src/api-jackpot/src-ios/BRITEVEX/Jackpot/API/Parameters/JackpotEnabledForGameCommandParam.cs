/*
 * Mutable pair of a game id and a jackpot id, used by the check for whether a jackpot is enabled.
 */
namespace BRITEVEX.Jackpot.API.Parameters
{
	public class JackpotEnabledForGameCommandParam
	{
		public int gameId;
		public long jackpotId;
	}
}
