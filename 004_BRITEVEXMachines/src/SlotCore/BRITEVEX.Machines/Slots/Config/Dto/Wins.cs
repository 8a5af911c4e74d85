/*
 * JSON data object for the win-line blink count and blink duration.
 */
namespace BRITEVEX.Machines.Slots.Config.Dto
{
	using Evtero.Json;

	public class Wins
	{
		[JsonMember("linesBlink")]
		public int winsBlinks;
		
		[JsonMember("blinkTime")]
		public int winsBlinksDuration;
	}
}
