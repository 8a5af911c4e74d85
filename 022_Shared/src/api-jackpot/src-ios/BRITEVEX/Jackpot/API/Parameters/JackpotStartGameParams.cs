/*
 * Start parameters for a jackpot game: the jackpot id, an optional total bet and the eligibility
 * status, all fixed at construction.
 */
using BRITEVEX.Jackpot.API.Dto;
using BRITEVEX.Jackpot.API.Model;

namespace BRITEVEX.Jackpot.API.Parameters
{
	public class JackpotStartGameParams
	{
		public readonly long JackpotId;
		public readonly double? TotalBet;
		public readonly EligibilityStatus Status;
        /// <summary>
        /// This is the only writable field, and the constructor does not set it, so it stays null
        /// until it is assigned.
        /// </summary>
        public BRITEVEX.Jackpot.API.Dto.JackpotGetMinigameResponse MinigameResponse;

		public JackpotStartGameParams(long jackpotId, double? totalBet, EligibilityStatus status)
		{
			JackpotId = jackpotId;
			TotalBet = totalBet;
			Status = status;
		}
	}
}
