/*
 * Passes a possibly still pending minigame creation task to the cash link win popup command.
 */
using System.Threading.Tasks;
using BRITEVEX.Jackpot.API.Dto;

namespace BRITEVEX.Jackpot.API.Parameters
{
	public class ShowCashLinkWinPopupCommandParameters
	{
		public readonly Task<JackpotCreateMinigameResponse> CreateMinigameResponse;

		public ShowCashLinkWinPopupCommandParameters(Task<JackpotCreateMinigameResponse> createMinigameResponse)
		{
			CreateMinigameResponse = createMinigameResponse;
		}
	}
}
