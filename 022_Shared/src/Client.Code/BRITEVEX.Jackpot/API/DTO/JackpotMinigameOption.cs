/*
 * One option with id, number, type, label, value and a nullable prize.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotMinigameOption
	{
		public long option_id;
		public int option_number;
		public string type;
		public string label;
		public double value;
		public double? prize;
	}
}
