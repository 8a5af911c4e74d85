/*
 * Pool id, name, minimum bet amount and ordering value.
 */
namespace BRITEVEX.Jackpot.API.Dto
{
	public class JackpotPoolInfoDto
	{
		public long pool_id;
		public string pool_name;
		public double min_bet_amount;
		public int pool_order;
	}
}
