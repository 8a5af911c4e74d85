/*
 * Server shape of one jackpot: its id and its prize pools.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotDto
	{
		public long jackpot_id;
		public JackpotPoolDto[] pools;
	}
}
