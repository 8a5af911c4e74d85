/*
 * Step number with the options offered at that step.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotMinigameStep
	{
		public int step_number;
		public JackpotMinigameOption[] options;
	}
}
