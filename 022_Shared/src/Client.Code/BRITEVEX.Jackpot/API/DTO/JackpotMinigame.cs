/*
 * Minigame name, version string and its steps, as received.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotMinigame
	{
		public string mini_game_name;
		public string version;
		public JackpotMinigameStep[] steps;
	}
}
