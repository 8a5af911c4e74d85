/*
 * Groups a game id with its eligibility screens and its jackpot info.
 */
using BRITEVEX.Jackpot.API.Dto;

namespace BRITEVEX.Jackpot.API.Model
{
	public class JackpotGame
	{
		public int GameId;
		public JackpotEligibilityScreenDto[] EligibilityScreens;
		public JackpotInfo Jackpot;
	}
}
