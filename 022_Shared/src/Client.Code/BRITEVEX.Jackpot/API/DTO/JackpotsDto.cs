/*
 * Jackpot config response with winners, jackpots, static data and two timestamps.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotsDto
	{
		public JackpotWinnerDto[] winners;
		public JackpotDto[] jackpots;
		public JackpotStaticDataDto static_data;
		public long last_winning_timestamp;
		public long timestamp;
	}
}
