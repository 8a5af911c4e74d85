/*
 * Parameters for running a jackpot minigame. The response is always stored as a task, so callers
 * await the same shape whether it is already known or still pending.
 */
using System.Threading.Tasks;
using BRITEVEX.Jackpot.API.Dto;
using BRITEVEX.Jackpot.API.Proxy;

namespace BRITEVEX.Jackpot.API.Parameters
{
	public class RunJackpotCommandParams
	{
		public Task<JackpotCreateMinigameResponse> Response;
		public int GameId;

		public RunJackpotCommandParams(int gameId, JackpotGetMinigameResponse response)
		{
			GameId = gameId;
			// The get-response is cast to the create-response type and wrapped in an already
			// completed task.
			Response = System.Threading.Tasks.Task.FromResult((JackpotCreateMinigameResponse)response);
		}

		public RunJackpotCommandParams(int gameId, Task<JackpotCreateMinigameResponse> response)
		{
			GameId = gameId;
			Response = response;
		}
	}
}
